/*
 * Base for incoming messages: each subclass overrides Load to read its fields from a BinaryReader,
 * and overrides Typ, Key, Name and Id, which default to null or 0 here.
 */
using System.IO;
using System.Text;
using UnityEngine;

public class toc_base
{
    public uint sid;

    public virtual void Load(BinaryReader br)
    {
        Debug.LogErrorFormat("=============>> UnKnow", new object[]
                    {
                        this.Typ
                    });
    }

    protected static string LoadString(BinaryReader br)
    {
        // The length is an unsigned 16-bit byte count, not a character count, so 0 gives an empty
        // string and the most a string can hold is 65535 bytes.
        int count = (int)br.ReadUInt16();
        byte[] bytes = new byte[count];
        br.Read(bytes, 0, count);
        return Encoding.UTF8.GetString(bytes);
    }

    public virtual string Typ{ get { return null; } }
    public virtual string Key { get { return null; } }
    public virtual string Name { get { return null; }}
    public virtual int Id { get { return 0; } }
}
