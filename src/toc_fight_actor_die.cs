using System.IO;

/// <summary>
/// Server reply fight.actor_die: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_actor_die : toc_fight_base
{
    public int actor_id;
    public int killer;
    public int atk_type;
    public int part;
    public int weapon;
    public float timeStamp;
    public int revive_time;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "actor_die"; } }
    public override string Name { get { return "toc_fight_actor_die"; } }
    public override int Id { get { return 262307; } }

    /// <summary>
    /// Fixed 40 bytes. Six Int32 and one Single make 28, then from, msgId and sid add 4 bytes each.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        actor_id = br.ReadInt32();
        killer = br.ReadInt32();
        atk_type = br.ReadInt32();
        part = br.ReadInt32();
        weapon = br.ReadInt32();
        timeStamp = br.ReadSingle();
        revive_time = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
