using System.IO;

/// <summary>
/// Server reply fight.update_actor_type: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_update_actor_type : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "update_actor_type"; } }
    public override string Name { get { return "toc_fight_update_actor_type"; } }
    public override int Id { get { return 262355; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
