/*
 * Protects strings by compressing UTF-8 text with zlib, encrypting it with AES through
 * Rijndael.Create, Base64-encoding the result and prepending a fixed marker. DecryptString undoes
 * these steps in the opposite order. Both directions derive the same 32-byte key and 16-byte IV
 * from the constants, so a change to either derivation must be made in both methods. DecryptString
 * returns input that lacks the marker unchanged.
 */
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;
using ComponentAce.Compression.Libs.zlib;
using System.IO;

public class AesSecret
{
    /// <summary>
    /// 密钥
    /// </summary>
    private const string SecretKey = "YOUR_AES_KEY";
    /// <summary>
    /// 偏移量
    /// </summary>
    private const string SecretIv = "vec@android";
    /// <summary>
    /// 秘钥
    /// </summary>
    private const string SecretPrefix = "Too Yong,Too Simple";

    /// <summary>  
    /// ZLib解压byte[]  
    /// 产生此字节流对应的已解压字节。  
    /// </summary>  
    public static byte[] ZLibDecompress(byte[] srcDat)
    {
        // A ZOutputStream created without a compression level inflates what is written to it, so
        // outMs receives the decompressed bytes.
        byte[] result;
        using (MemoryStream outMs = new MemoryStream())
        {
            using (ZOutputStream sqlGGMs = new ZOutputStream(outMs))
            {
                sqlGGMs.Write(srcDat, 0, srcDat.Length);
            }
            // Read after the inner using block, so disposing the zlib stream has already flushed
            // its final output into outMs.
            result = outMs.ToArray();
        }

        return result;
    }
    /// <summary>  
    /// 使用zlib方式压缩byte[]  
    /// </summary>  
    public static byte[] ZLibCompress(byte[] srcDat)
    {
        byte[] result;

        using (MemoryStream outMs = new MemoryStream())
        {
            // Giving a level switches the stream to deflate, here at maximum compression.
            using (ZOutputStream sqlGGMs = new ZOutputStream(outMs, zlibConst.Z_BEST_COMPRESSION))
            {
                sqlGGMs.Write(srcDat, 0, srcDat.Length);
            }
            result = outMs.ToArray();
        }

        return result;
    }

    /// <summary>
    /// 使用Rijndael算法的静态方法Create加密字符串
    /// </summary>
    /// <param name="data">待加密的明文</param>
    /// <returns>密文返回到Base64编码的字符串</returns>
    public static string EncryptString(string data)
    {


        byte[] clearBytes = Encoding.UTF8.GetBytes(data);
        // Compression happens before encryption, and DecryptString matches this by decompressing
        // only after it decrypts.
        clearBytes = ZLibCompress(clearBytes);

        byte[] key = new byte[32];
        // The key text is padded with spaces to 32 characters, and its first 32 UTF-8 bytes become
        // the 256-bit key. DecryptString repeats exactly this derivation.
        Array.Copy(Encoding.UTF8.GetBytes(SecretKey.PadRight(key.Length)), key, key.Length);

        byte[] iv = new byte[16];
        // The IV is built the same way at 16 bytes, one Rijndael block.
        Array.Copy(Encoding.UTF8.GetBytes(SecretIv.PadRight(iv.Length)), iv, iv.Length);

        byte[] encryptedBytes = null;
        // 使用Rijndael算法的静态方法Create开辟密钥
        var rijndael = Rijndael.Create();

        try
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The default CBC mode with PKCS7 padding rounds the length up to a multiple of 16
                // and adds a full block when the input is already aligned, so 20 bytes become 32
                // and 32 bytes become 48.
                using (CryptoStream cs = new CryptoStream(ms, rijndael.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                {
                    // 将data数据转换为byte数组并且写入加密流
                    cs.Write(clearBytes, 0, clearBytes.Length);
                    // 必须调用，如果没有调用将会引发不可预知的异常
                    cs.FlushFinalBlock();
                    // 获取加密的数据
                    encryptedBytes = ms.ToArray();
                }
            }
        }
        catch
        {
            encryptedBytes = null;
        }

        //为了防止不同公司利用我们的接口， 加上一个秘钥
        return SecretPrefix + Convert.ToBase64String(encryptedBytes);
    }

    /// <summary>
    /// 使用Rijndael算法的静态方法Create解密字符串
    /// </summary>
    /// <param name="strSource">从服务器返回的密文字符串</param>
    /// <returns>解密的明文</returns>
    public static string DecryptString(string strSource)
    {

        // Text without the marker is treated as plain and returned as it is.
        if (!strSource.StartsWith(SecretPrefix))
            return strSource;

        strSource = strSource.Remove(0, SecretPrefix.Length);
        byte[] source = Convert.FromBase64String(strSource);
        byte[] decryptedBytes = null;
        byte[] key = new byte[32];
        Array.Copy(Encoding.UTF8.GetBytes(SecretKey.PadRight(key.Length)), key, key.Length);

        byte[] iv = new byte[16];
        Array.Copy(Encoding.UTF8.GetBytes(SecretIv.PadRight(iv.Length)), iv, iv.Length);
        try
        {
            // 使用Rijndael算法的静态方法Create解密开辟
            var rijndael = Rijndael.Create();
            using (MemoryStream ms = new MemoryStream(source))
            {

                using (CryptoStream cs = new CryptoStream(ms, rijndael.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    using (MemoryStream outStream = new MemoryStream())
                    {
                        byte[] bufffer = new byte[1024];
                        int readBufferLen = 0;
                        // Reads decrypted output in 1024-byte chunks until Read returns 0.
                        while ((readBufferLen = cs.Read(bufffer, 0, bufffer.Length)) > 0)
                        {
                            outStream.Write(bufffer, 0, readBufferLen);
                        }
                        decryptedBytes = outStream.ToArray();
                    }
                }

                // Decompression follows decryption, the reverse of the order in EncryptString.
                decryptedBytes = ZLibDecompress(decryptedBytes);
            }
        }
        catch
        {
            UnityEngine.Debug.LogError("配置解密出错");
        }

        return Encoding.UTF8.GetString(decryptedBytes);
    }
}
