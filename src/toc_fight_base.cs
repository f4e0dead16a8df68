using System.IO;

/// <summary>
/// Base of the battle replies: after its own fields each one carries the sender (from) and the
/// battle message number (msgId), then sid.
/// </summary>
public class toc_fight_base : toc_base
{
    public int from;
    public uint msgId;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "base"; } }
    public override string Name { get { return "toc_fight_base"; } }
    public override int Id { get { return 0x40000; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
