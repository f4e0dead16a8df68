using System.IO;

/// <summary>
/// Server reply fight.select_role: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_select_role : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "select_role"; } }
    public override string Name { get { return "toc_fight_select_role"; } }
    public override int Id { get { return 262338; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
