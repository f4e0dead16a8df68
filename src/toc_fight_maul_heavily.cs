using System.IO;

/// <summary>
/// Server reply fight.maul_heavily: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_maul_heavily : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "maul_heavily"; } }
    public override string Name { get { return "toc_fight_maul_heavily"; } }
    public override int Id { get { return 262332; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
