using System.IO;

/// <summary>
/// Server reply fight.start_set_bomb: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_start_set_bomb : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "start_set_bomb"; } }
    public override string Name { get { return "toc_fight_start_set_bomb"; } }
    public override int Id { get { return 262343; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
