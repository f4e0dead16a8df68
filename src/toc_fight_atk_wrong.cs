using System.IO;

/// <summary>
/// Server reply fight.atk_wrong: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_atk_wrong : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "atk_wrong"; } }
    public override string Name { get { return "toc_fight_atk_wrong"; } }
    public override int Id { get { return 262314; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
