using System.IO;

/// <summary>
/// Server reply fight.actor_god_end: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_actor_god_end : toc_fight_base
{
    public int id;
    public int god_end;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actor_god_end"; } }
    public override string Name { get { return "toc_fight_actor_god_end"; } }
    public override int Id { get { return 262309; } }

    public override void Load(BinaryReader br)
    {
        id = br.ReadInt32();
        god_end = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
