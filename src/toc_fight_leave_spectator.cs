using System.IO;

/// <summary>
/// Server reply fight.leave_spectator: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_leave_spectator : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "leave_spectator"; } }
    public override string Name { get { return "toc_fight_leave_spectator"; } }
    public override int Id { get { return 262331; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
