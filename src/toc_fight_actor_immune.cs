using System.IO;

/// <summary>
/// Server reply fight.actor_immune: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_actor_immune : toc_fight_base
{
    public int actor_id;
    public int immune;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actor_immune"; } }
    public override string Name { get { return "toc_fight_actor_immune"; } }
    public override int Id { get { return 262310; } }

    public override void Load(BinaryReader br)
    {
        actor_id = br.ReadInt32();
        immune = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
