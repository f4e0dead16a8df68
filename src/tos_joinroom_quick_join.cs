/*
 * Encodes the quick-join request in a fixed order: channel, one rule string, a UInt16-counted list
 * of rule strings, source, and finally sid.
 */
using System.IO;

internal class tos_joinroom_quick_join : tos_base
{
    public int channel;

    public string rule;
    public string[] rulelist;
    public int source;

    public override string Typ
    {
        get { return "joinroom"; }
    }

    public override string Key
    {
        get { return "quick_join"; }
    }

    public override string Name
    {
        get { return "tos_joinroom_quick_join"; }
    }

    public override int Id
    {
        get { return 327683; }
    }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(channel);
        SaveString(bw, rule);
        var var_rulelist = rulelist;
        // An empty rulelist writes a zero count and no strings. A null list or one with more than
        // 32767 entries fails these checks.
        Assert(var_rulelist != null, "null value: this.rulelist", null);
        Assert(var_rulelist.Length <= 32767, "this.rulelist length out of range:", var_rulelist.Length);
        bw.Write((ushort)var_rulelist.Length);
        for (var i = 0; i < var_rulelist.Length; i++)
        {
            SaveString(bw, var_rulelist[i]);
        }
        bw.Write(source);
        bw.Write(sid);
    }
}
