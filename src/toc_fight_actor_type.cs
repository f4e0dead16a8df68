using System.IO;

/// <summary>
/// Server reply fight.actor_type: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_actor_type : toc_fight_base
{
    public int actor_id;
    public int type;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actor_type"; } }
    public override string Name { get { return "toc_fight_actor_type"; } }
    public override int Id { get { return 262312; } }

    public override void Load(BinaryReader br)
    {
        actor_id = br.ReadInt32();
        type = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
