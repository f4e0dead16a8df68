using System.IO;

/// <summary>
/// Server reply fight.survival_need_revivecoin: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_survival_need_revivecoin : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "survival_need_revivecoin"; } }
    public override string Name { get { return "toc_fight_survival_need_revivecoin"; } }
    public override int Id { get { return 262349; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
