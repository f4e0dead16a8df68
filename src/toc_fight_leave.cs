using System.IO;

/// <summary>
/// Server reply fight.leave: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_leave : toc_fight_base
{
    public int val;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "leave"; } }
    public override string Name { get { return "toc_fight_leave"; } }
    public override int Id { get { return 262154; } }

    public override void Load(BinaryReader br)
    {
        val = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
