using System.IO;

/// <summary>
/// Server reply fight.defuse_bomb: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_defuse_bomb : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "defuse_bomb"; } }
    public override string Name { get { return "toc_fight_defuse_bomb"; } }
    public override int Id { get { return 262321; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
