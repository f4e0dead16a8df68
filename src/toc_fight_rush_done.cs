using System.IO;

/// <summary>
/// Server reply fight.rush_done: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_rush_done : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "rush_done"; } }
    public override string Name { get { return "toc_fight_rush_done"; } }
    public override int Id { get { return 262337; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
