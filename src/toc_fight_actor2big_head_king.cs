using System.IO;

/// <summary>
/// Server reply fight.actor2big_head_king: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_actor2big_head_king : toc_fight_base
{
    public int actor_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actor2big_head_king"; } }
    public override string Name { get { return "toc_fight_actor2big_head_king"; } }
    public override int Id { get { return 262306; } }

    public override void Load(BinaryReader br)
    {
        actor_id = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
