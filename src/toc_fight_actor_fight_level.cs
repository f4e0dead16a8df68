using System.IO;

/// <summary>
/// Server reply fight.actor_fight_level: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_actor_fight_level : toc_fight_base
{
    public int actor_id;
    public int fight_level;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actor_fight_level"; } }
    public override string Name { get { return "toc_fight_actor_fight_level"; } }
    public override int Id { get { return 262308; } }

    public override void Load(BinaryReader br)
    {
        actor_id = br.ReadInt32();
        fight_level = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
