using System.IO;

/// <summary>
/// Server reply fight.reload: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_reload : toc_fight_base
{
    public int weapon_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "reload"; } }
    public override string Name { get { return "toc_fight_reload"; } }
    public override int Id { get { return 262336; } }

    public override void Load(BinaryReader br)
    {
        weapon_id = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
