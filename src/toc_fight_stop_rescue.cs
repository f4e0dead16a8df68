using System.IO;

/// <summary>
/// Server reply fight.stop_rescue: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_stop_rescue : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "stop_rescue"; } }
    public override string Name { get { return "toc_fight_stop_rescue"; } }
    public override int Id { get { return 262346; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
