using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Base type for every client-to-server message. Subclasses write their fields in wire order and
/// sid last; the string layout matches toc_base.LoadString.
/// </summary>
public class tos_base
{
    public uint sid;

    /// <summary>
    /// This fallback only logs and writes nothing; every sent message overrides it.
    /// </summary>
    public virtual void Save(BinaryWriter bw)
    {
        Debug.LogErrorFormat("=============>> UnKnow {0}", new object[]
                    {
                        this.Name
                    });
    }

    /// <summary>
    /// Writes a UInt16 byte count followed by the UTF-8 bytes; null is sent as an empty string.
    /// </summary>
    public static void SaveString(BinaryWriter bw, string s)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(s ?? "");
        Assert(bytes.Length <= ushort.MaxValue, "string length out of range:", bytes.Length);
        bw.Write((ushort)bytes.Length);
        bw.Write(bytes);
    }

    public static void Assert(bool b, string s = "empty", object o = null)
    {
        if (!b)
            throw new Exception("assert failed:" + s + (o ?? ""));
    }

    public virtual string Typ{ get { return null; } }
    public virtual string Key { get { return null; } }
    public virtual string Name { get { return null; }}
    public virtual int Id { get { return 0; } }
}
