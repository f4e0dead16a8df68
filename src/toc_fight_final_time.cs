using System.IO;

/// <summary>
/// Server reply fight.final_time: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_final_time : toc_fight_base
{
    public int time;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "final_time"; } }
    public override string Name { get { return "toc_fight_final_time"; } }
    public override int Id { get { return 262325; } }

    public override void Load(BinaryReader br)
    {
        time = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
