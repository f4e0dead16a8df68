using System.IO;

/// <summary>
/// Server reply fight.change_role: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_change_role : toc_fight_base
{
    public int actor_id;
    public int hero_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "change_role"; } }
    public override string Name { get { return "toc_fight_change_role"; } }
    public override int Id { get { return 262318; } }

    public override void Load(BinaryReader br)
    {
        actor_id = br.ReadInt32();
        hero_id = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
