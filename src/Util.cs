/*
 * Static helpers shared across the game. They cover memory checks that ask the platform SDK only
 * for functions it reports as supported, array and string utilities, uGUI text creation and
 * gray-material switching, a table-driven CRC-32, and a reflection-based dumper that turns network
 * message objects into indented log text. Most methods stand alone. DescribeProto and IsPrimitive
 * recurse together, InfoVO wraps DescribeProto, and CRC32 depends on s_crc32Table being built
 * during static initialization.
 */
using System;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.IO;


public static partial class Util
{
    /// <summary>
    /// True when the array holds the value; a null array holds nothing.
    /// </summary>
    public static bool ArrayContain<T>(T[] array, T value)
    {
        return array != null && Array.IndexOf(array, value) != -1;
    }

    public static string[] BIG_NUM_ARRAY = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

    /// <summary>
    /// When true, IsSmallMem, and so NeedClearAll, report true whatever memory the device has.
    /// </summary>
    public static bool AlwaysSmallMem = false;

    /// <summary>
    /// 需要回收缓存
    /// </summary>
    public static bool NeedClearAll()
    {
        // Any one of three tests is enough: a small device, free memory at or below MinFreeMemory,
        // or used memory at or above MaxUsedMemory. A reading of -1 means the platform can't
        // report that value, so the test is skipped.
        if (IsSmallMem())
        {
            return true;
        }

        int curFreeMem = Util.GetFreeMemory();
        if (curFreeMem != -1 && curFreeMem <= GlobalConfig.gameSetting.MinFreeMemory)
        {
            return true;
        }

        int curUsedMem = Util.GetUsedMemory();
        if (curUsedMem != -1 && curUsedMem >= GlobalConfig.gameSetting.MaxUsedMemory)
        {
            return true;
        }

        return false;
    }

    public static bool IsSmallMem()
    {
        // systemMemorySize is in megabytes. Until gameSetting is loaded, the limit is 550.
        return AlwaysSmallMem || SystemInfo.systemMemorySize <= (GlobalConfig.gameSetting == null ? 550 : GlobalConfig.gameSetting.SmallMemory);
    }

    public static string[] GetAllProcessName()
    {
        if (!SdkManager.IsSupportFunction("GetAllProcessName"))
        {
            return null;
        }
        return PlatformAPI.GetAllProcessName();
    }

    public static string GetMemoryInfo()
    {
        return $"FreeMemory = {GetFreeMemory()} UsedMemory = {Util.GetUsedMemory()} IsLowMemory = {Util.IsLowMemory()} SysMemSize = {SystemInfo.systemMemorySize} MemorySize = {GetMemorySize()}";
    }

    public static int GetMemorySize()
    {
        return SystemInfo.systemMemorySize + SystemInfo.graphicsMemorySize;
    }

    public static int SystemMemorySize()
    {
        return SystemInfo.systemMemorySize;
    }

    public static int GetFreeMemory()
    {
        // A return of -1 marks the value as unavailable, so callers must test for it before
        // comparing.
        if (!SdkManager.IsSupportFunction("GetFreeMemory"))
        {
            return -1;
        }
        return PlatformAPI.GetFreeMemory();
    }

    public static int GetUsedMemory()
    {
        if (!SdkManager.IsSupportFunction("GetUsedMemory"))
        {
            return -1;
        }
        return PlatformAPI.GetUsedMemory();
    }

    public static bool IsLowMemory()
    {
        if (!SdkManager.IsSupportFunction("IsLowMemory"))
        {
            return false;
        }
        return PlatformAPI.IsLowMemory();
    }

    public static string ReadAllText(string path)
    {
        // FileShare.ReadWrite allows reading while another handle has the file open for writing.
        // The text is decoded as UTF-16 little-endian unless a byte order mark says otherwise.
        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            using (StreamReader sr = new StreamReader(stream, Encoding.Unicode))
            {
                return sr.ReadToEnd();
            }
        }
    }

    public static string ToBigNum(int num)
    {
        string str = "";
        // Any number outside 0 to 9 gives an empty string; for example, ToBigNum(10) returns "".
        if (num >= BIG_NUM_ARRAY.Length || num < 0)
        {
            return str;
        }
        return BIG_NUM_ARRAY[num];
    }

    public static List<string> StrToLines(string content)
    {
        List<string> res = new List<string>();
        using (StringReader sr = new StringReader(content))
        {
            string line;
            // ReadLine splits on \n, \r or \r\n, so mixed line endings give the same lines. Empty
            // content yields an empty list.
            while ((line = sr.ReadLine()) != null)
            {
                res.Add(line);
            }
        }
        return res;
    }

    /// <summary>
    /// Filled once by CreateCRC32Table during static initialization and read by CRC32.
    /// </summary>
    static readonly uint[] s_crc32Table = CreateCRC32Table();

    public static T[] ArrayConcat<T>(this T[] srcArr, T[] addArr)
    {
        // Always allocates a new array and leaves both inputs unchanged. A null input throws.
        int oriLen = srcArr.Length;
        T[] newArr = new T[oriLen + addArr.Length];
        for (int i = 0; i < srcArr.Length; i++)
        {
            newArr[i] = srcArr[i];
        }
        for (int j = 0; j < addArr.Length; j++)
        {
            newArr[j + oriLen] = addArr[j];
        }
        return newArr;
    }

    public static T[] ArrayConcat<T>(this T[] srcArr, T add)
    {
        return ArrayConcat(srcArr, new T[] { add });
    }

    public static T[] ArrayDelete<T>(this T[] srcArr, int index)
    {
        if (srcArr.Length == 0)
        {
            return new T[0];
        }
        // Elements before index keep their place and the rest shift down by one: [a, b, c] with
        // index 1 gives [a, c].
        T[] newArr = new T[srcArr.Length - 1];
        for (int i = 0; i < newArr.Length; i++)
        {
            if (i < index)
            {
                newArr[i] = srcArr[i];
            }
            else
            {
                newArr[i] = srcArr[i + 1];
            }
        }
        return newArr;
    }

    public static T[] Random<T>(this T[] srcArr)
    {
        // Works in place and returns the same array, not a copy.
        int i, j;
        T t;
        for (j = srcArr.Length - 1; j >= 0; j--)
        {
            for (i = 0; i < j; i++)
            {
                int rnd = UnityEngine.Random.Range(0, srcArr.Length);
                t = srcArr[rnd];
                srcArr[rnd] = srcArr[srcArr.Length - 1];
                srcArr[srcArr.Length - 1] = t;
            }
        }
        return srcArr;
    }

    public static T RandomPick<T>(this T[] srcArr)
    {
        // Range with int bounds excludes the upper bound, so every result is a valid index. An
        // empty array throws.
        int rnd = UnityEngine.Random.Range(0, srcArr.Length);
        return srcArr[rnd];
    }

    public static Text CreateText(Transform parent, Vector2 pos = default(Vector2), int fontSize = 18, Color32 color = default(Color32), Font font = null, TextAnchor align = TextAnchor.UpperLeft)
    {
        GameObject go = new GameObject("Text");
        Text text = go.AddComponent<Text>();
        text.fontSize = fontSize;
        if (font == null)
        {
            text.font = ResourceManager.LoadFont("Normal");
        }
        else
        {
            text.font = font;
        }
        // A default color argument, which is fully transparent black, leaves the Text with its own
        // default color.
        if ((Color)color != default(Color))
        {
            text.color = color;
        }
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        // Parenting happens before the position is set, so anchoredPosition is relative to the
        // parent.
        text.rectTransform.anchoredPosition = pos;
        // Every created Text starts at 160 by 30 units.
        text.rectTransform.sizeDelta = new Vector2(160, 30);
        text.alignment = align;

        return text;
    }

    /// <summary>
    /// The click listeners of go (added on first use).
    /// </summary>
    public static UGUIClickHandler Get(GameObject go)
    {
        return UGUIClickHandler.Get(go);
    }

    public static void SetGoGrayShader(this GameObject go, bool isGray = true)
    {
        if (go == null) return;
        // Each component found calls SetGrayShader or SetNormalShader, which again walks that
        // component's children. So a deeply nested Graphic gets the same material assigned once
        // for each component above it.
        var coms = go.GetComponentsInChildren<Component>();
        for (int i = 0; i < coms.Length; i++)
        {
            if (isGray)
            {
                SetGrayShader(coms[i]);
            }
            else
            {
                SetNormalShader(coms[i]);
            }
        }
    }

    public static void SetGrayShader(this Component graphic)
    {
        Material gray = ResourceManager.LoadMaterial("mat_Gray");
        Material gray_txt = ResourceManager.LoadMaterial("mat_GrayFont");
        var graphs = graphic.GetComponentsInChildren<Graphic>(true);
        for (int j = 0; j < graphs.Length; j++)
        {
            // With ETC atlases, each Graphic needs the alpha material of its own atlas, named by
            // the first two _-separated parts of its texture name. For example, common_icon_1
            // gives common and icon. A texture name with no _ leaves that Graphic untouched, even
            // if it is a Text.
            if (UIHelper.IsEnableEtcAtlas())
            {
                string[] srcNameSplit = graphs[j].mainTexture.name.Split('_');
                if (srcNameSplit.Length < 2)
                {
                    continue;
                }
                graphs[j].material = ResourceManager.LoadAtlasAlphaMaterial(srcNameSplit[0], srcNameSplit[1], "UI/SpriteGrayETC");
            }
            else
            {
                graphs[j].material = gray;
            }

            // Text ends up with the gray font material, replacing the material set just above.
            if (graphs[j] is Text)
            {
                graphs[j].material = gray_txt;
            }
        }
    }

    public static void SetNormalShader(this Component graphic)
    {
        var graphs = graphic.GetComponentsInChildren<Graphic>(true);
        for (int j = 0; j < graphs.Length; j++)
        {
            if (UIHelper.IsEnableEtcAtlas())
            {
                string[] srcNameSplit = graphs[j].mainTexture.name.Split('_');
                if (srcNameSplit.Length < 2)
                {
                    continue;
                }
                graphs[j].material = ResourceManager.LoadAtlasAlphaMaterial(srcNameSplit[0], srcNameSplit[1], "UI/SpriteETC");
            }
            else
            {
                // A null material makes the Graphic fall back to its default material.
                graphs[j].material = null;
            }

            if (graphs[j] is Text)
            {
                graphs[j].material = null;
            }
        }
    }
    public static void GetIntArray(ref List<int> list, string arrayStr, char splitChar = ';')
    {
        // The list is cleared first, so null or empty input leaves it empty.
        list.Clear();
        if (string.IsNullOrEmpty(arrayStr))
        {
            return;
        }
        string[] vals = arrayStr.Split(splitChar);
        for (int i = 0; i < vals.Length; i++)
        {
            // Parsing throws on any piece that isn't a number, including the empty piece in 1;;2
            // or after a trailing separator. Valid input such as 3;5 gives 3 and 5.
            list.Add(int.Parse(vals[i]));
        }
    }

    public static float LerpT(float from, float to, float t)
    {
        // Inverse of Lerp, clamped to 0..1. From 10 to 20, t = 15 gives 0.5 and t = 25 gives 1.
        float res = Mathf.Clamp01((t - from) / (to - from));
        return res;
    }

    public static void DumpBytes(byte[] bdata, int len)
    {
        int i;
        int j = 0;
        char ch;
        StringBuilder sb = new StringBuilder("        ", 72);

        for (i = 0; i < len; ++i)
        {
            // The hex text is inserted at j * 3, in front of the eight spaces, while characters
            // are appended after them. So byte 0x41 alone gives 41, the spaces, then A.
            sb.Insert(j * 3, string.Format("{0:X2} ", (int)bdata[i]));
            // Each byte is taken directly as a character code from 0 to 255.
            ch = (char)bdata[i];
            // 판정 문자(?)는 처리 불가능 하므로 . 으로 표시
            if (char.IsWhiteSpace(ch) || char.IsControl(ch))
                ch = '.';
            sb.Append(ch);
            j++;
            if (16 == j)
            {
                Logger.Log(sb.ToString());
                sb.Length = 0;
                sb.Append("        ");
                j = 0;
            }
        }
        if (j > 0)
        {
            for (i = j; i < 16; ++i)
                sb.Insert(j * 3, "   ");
            Logger.Log(sb.ToString());
        }
    }

    static uint[] CreateCRC32Table()
    {
        //生成CRC32的表，这是一个常数，直接生成
        uint[] crc32Table = new uint[256];
        // For each byte value, runs eight shift steps with the reflected CRC-32 polynomial. The
        // table entry keeps the value after the eighth step.
        for (uint i = 0; i < 256; i++)
        {
            uint crcreg = i;
            for (int j = 0; j < 8; j++)
            {
                if (crcreg % 2 == 0)
                {
                    crcreg >>= 1;
                }
                else
                {
                    crcreg = (crcreg >> 1) ^ 0xEDB88320;//反向查看CRC32算法是如何实现的
                }
                crc32Table[i] = crcreg;
            }
        }
        return crc32Table;
    }

    public static uint CRC32(byte[] bytes)
    {

        //逐字节计算当前crc值
        uint crcreg = 0xFFFFFFFF;
        for (int i = 0; i < bytes.Length; i++)
        {
            // The low byte of the register, XORed with the next data byte, picks a table entry.
            // That entry is XORed with the register shifted right by eight.
            crcreg = s_crc32Table[(crcreg & 0xFF) ^ bytes[i]] ^ (crcreg >> 8);
        }
        return ~crcreg;
    }

    public static string CRC32String(byte[] bytes)
    {
        uint res = CRC32(bytes);
        // Uppercase hex without leading zeros, so 0x0ABC prints as ABC and result lengths vary.
        return res.ToString("X");
    }

    public static bool IsEqual(Vector3 val1, Vector3 val2, Vector3 offset)
    {
        Vector3 diff = val1 - val2;
        // The tolerance is per axis and inclusive: an offset of (0.1, 0.1, 0.1) accepts a
        // difference of exactly 0.1 on every axis.
        if (Mathf.Abs(diff.x) <= offset.x && Mathf.Abs(diff.y) <= offset.y
                && Mathf.Abs(diff.z) <= offset.z)
        {
            return true;
        }
        return false;
    }

    public static Vector2 GetPivotValue(SpriteAlignment alignment)
    {
        switch (alignment)
        {
            case SpriteAlignment.Center:
                return new Vector2(0.5f, 0.5f);
            case SpriteAlignment.TopLeft:
                return new Vector2(0.0f, 1f);
            case SpriteAlignment.TopCenter:
                return new Vector2(0.5f, 1f);
            case SpriteAlignment.TopRight:
                return new Vector2(1f, 1f);
            case SpriteAlignment.LeftCenter:
                return new Vector2(0.0f, 0.5f);
            case SpriteAlignment.RightCenter:
                return new Vector2(1f, 0.5f);
            case SpriteAlignment.BottomLeft:
                return new Vector2(0.0f, 0.0f);
            case SpriteAlignment.BottomCenter:
                return new Vector2(0.5f, 0.0f);
            case SpriteAlignment.BottomRight:
                return new Vector2(1.0f, 0.0f);
            // Custom and any other value fall back to the bottom-left corner.
            default:
                return Vector2.zero;
        }
    }

    public static string InfoVO(int type, object message)
    {
        string str = null;
        string mname = message.GetType().ToString();
        // A message whose type name contains one of these four names is never logged, whatever the
        // type code.
        bool bExclude = mname.Contains("Client.m_map_move_to") || mname.Contains("Client.m_fight_match_frame") || mname.Contains("Client.m_fight_match_op") || mname.Contains("Client.m_fight_udp_pack");
        // Any code other than 1, 2 or 3 also gives an empty string.
        if (type == 1/*TYPE_SEND*/ && !bExclude)
        {
            str = "Send port:" + mname + "\r\n" + DescribeProto(message, 1, true, true);
        }
        else if (type == 2/*TYPE_RECEIVE*/ && !bExclude)
        {
            str = "Receive port:" + mname + "\r\n" + DescribeProto(message, 1, true, true);
        }
        else if (type == 3/*TYPE_RETURN*/ && !bExclude)
        {
            str = "Respond port:" + mname + "\r\n" + DescribeProto(message, 1, true, true);
        }
        if (!string.IsNullOrEmpty(str))
        {
            // The record is the local time, four tabs and #, then the header line and the field
            // dump at indent level 1.
            return DateTime.Now + "\t\t\t\t#" + str;
        }
        return "";
    }


    public static string DescribeProto(object obj, int level = 0, bool firstTab = true, bool lastNewline = true)
    {
        // level sets the number of leading tabs. firstTab false omits the tabs on the first line,
        // for values printed after "name =" on the same line. lastNewline false drops the trailing
        // \r\n.
        string tbStr = "";
        for (int i = 0; i < level; i++)
        {
            tbStr += "\t";
        }
        if (obj == null)
        {
            return (firstTab ? tbStr : "") + "null" + (lastNewline ? "\r\n" : "");
        }
        Type t = obj.GetType();
        bool isPrimitive = IsPrimitive(t);
        if (isPrimitive)
        {
            // Strings are wrapped in quotes and other primitives use ToString. For example, a
            // field int id = 5 at level 1 prints as a tab, id = 5 and a line break.
            return (firstTab ? tbStr : "") + (t == typeof(string) ? "\"" + obj + "\"" : obj) + (lastNewline ? "\r\n" : "");
        }
        string result = "";
        bool isFirst = true;
        // GetFields with no arguments lists public fields only, in reflection order.
        foreach (var item in obj.GetType().GetFields())
        {
            Type iType = item.FieldType;//变量类型
            if (IsPrimitive(iType))
            {
                result += (isFirst && !firstTab ? "" : tbStr) + item.Name + " = " + DescribeProto(item.GetValue(obj), 0, false, true);
                isFirst = false;
            }
            else if (iType.IsArray)
            {
                var arr = item.GetValue(obj) as Array;
                Type et = iType.GetElementType();
                string name = et.ToString();
                if (iType == typeof(byte[]))//byte[]比较特殊
                {
                    var barr = arr as byte[];
                    string val = "";
                    if (barr != null)
                    {
                        // A byte array prints at most its first 100 values, each followed by a
                        // comma.
                        for (int i = 0; i < 100 && i < barr.Length; i++)
                        {
                            val += barr[i] + ",";
                        }
                    }
                    result += tbStr + item.Name + " [" + name + "]" + (obj == null ? "null\r\n" : val + "\r\n");
                }
                else
                {
                    int lastPointIndex = name.LastIndexOf('.');
                    if (lastPointIndex >= 0)
                    {
                        name = name.Substring(lastPointIndex + 1);
                    }
                    if (arr == null)
                    {
                        result += tbStr + item.Name + " [" + name + "] null\r\n";
                    }
                    else
                    {
                        int len = arr.Length;
                        result += tbStr + item.Name + " [" + name + "] Length : " + len + "\r\n" + tbStr + "[\r\n";
                        if (IsPrimitive(et))
                        {
                            string str40 = "";
                            for (int i = 0; i < len; i++)
                            {
                                str40 += DescribeProto(arr.GetValue(i), 0, false, false) + ";";
                                // Primitive elements are packed onto one line until that line's
                                // text reaches 40 characters, then a new line starts.
                                if (str40.Length >= 40)
                                {
                                    result += tbStr + "\t" + str40 + "\r\n";
                                    str40 = "";
                                }
                            }
                            if (str40.Length > 0)
                            {
                                result += tbStr + "\t" + str40 + "\r\n";
                            }
                        }
                        else
                        {
                            for (int i = 0; i < len; i++)
                            {
                                // Non-primitive elements are numbered by index and dumped two
                                // levels deeper.
                                result += tbStr + "\t" + i + "\t" + DescribeProto(arr.GetValue(i), level + 2, false, false) + ";\r\n";
                            }
                        }
                        result += tbStr + "]\r\n";
                    }
                    isFirst = false;
                }
            }
            else if (iType == typeof(Dictionary<string, object>))
            {
                var dic = item.GetValue(obj) as Dictionary<string, object>;
                if (dic == null)
                {
                    result += tbStr + item.Name + " = null\r\n";
                }
                else
                {
                    result += tbStr + item.Name + " = [Dictionary](Count = " + dic.Count + ")\r\n";
                    result += tbStr + "[\r\n";
                    foreach (var itemD in dic)
                    {
                        // Dictionary values print through their own ToString, not recursively.
                        result += tbStr + "\t" + itemD.Key + "=" + itemD.Value + "\r\n";
                    }
                    result += tbStr + "]\r\n";
                }
            }
            else
            {
                var assemblyName = iType.AssemblyQualifiedName;
                // Other field types are dumped only when their assembly-qualified name mentions
                // Unity's script assemblies. Anything else, such as a short or char field, is left
                // out with no output.
                if (assemblyName.Contains("Assembly-CSharp-firstpass") || assemblyName.Contains("Assembly-CSharp"))
                {
                    var aity = item.GetValue(obj);
                    if (aity == null)
                    {
                        result += (isFirst && !firstTab ? "" : tbStr) + item.Name + " = null\r\n";
                    }
                    else
                    {
                        result += (isFirst && !firstTab ? "" : tbStr) + item.Name + " = \r\n" + DescribeProto(aity, level + 1, true, true);
                    }
                    isFirst = false;
                }
            }
        }
        // Only the final line break is removed, so callers can append ; or their own separator.
        if (!lastNewline && result.EndsWith("\r\n")) //去尾部换行
        {
            result = result.Remove(result.Length - 2);
        }
        return result;
    }

    static bool IsPrimitive(Type t)
    {
        // Types not listed here, such as short, ulong or char, don't count as primitive.
        if (t.IsEnum || t == typeof(int) || t == typeof(bool) || t == typeof(float) || t == typeof(long) || t == typeof(double)
            || t == typeof(string) || t == typeof(uint) || t == typeof(byte))
        {
            return true;
        }
        return false;
    }

    public static string GetUTF8String(byte[] buffer)
    {
        if (buffer == null)
        {
            return null;
        }
        // Buffers of three bytes or fewer are decoded without the byte order mark check.
        if (buffer.Length <= 3)
        {
            return Encoding.UTF8.GetString(buffer);
        }
        byte[] bomBuffer = new byte[] { 0xef, 0xbb, 0xbf };
        // A leading UTF-8 byte order mark, EF BB BF, is skipped so it doesn't appear as a
        // character in the result.
        if (buffer[0] == bomBuffer[0]
         && buffer[1] == bomBuffer[1]
         && buffer[2] == bomBuffer[2])
        {
            UTF8Encoding utf8Encoding = new UTF8Encoding(false);
            return utf8Encoding.GetString(buffer, 3, buffer.Length - 3);
        }
        else
        {
            return Encoding.UTF8.GetString(buffer);
        }
    }

    /// <summary>
    /// Chat text as sent: angle brackets become full-width ones, so a message cannot carry
    /// rich-text tags.
    /// </summary>
    public static string Escape(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return text.Replace("<", "\uFF1C").Replace(">", "\uFF1E");
    }
}
