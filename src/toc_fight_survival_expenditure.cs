using System.IO;

/// <summary>
/// Server reply fight.survival_expenditure: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_survival_expenditure : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "survival_expenditure"; } }
    public override string Name { get { return "toc_fight_survival_expenditure"; } }
    public override int Id { get { return 262348; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
