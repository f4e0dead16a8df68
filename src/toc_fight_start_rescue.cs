using System.IO;

/// <summary>
/// Server reply fight.start_rescue: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_start_rescue : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "start_rescue"; } }
    public override string Name { get { return "toc_fight_start_rescue"; } }
    public override int Id { get { return 262342; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
