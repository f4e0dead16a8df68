using System.IO;

/// <summary>
/// Server reply fight.del_drop_item: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_del_drop_item : toc_fight_base
{
    public int uid;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "del_drop_item"; } }
    public override string Name { get { return "toc_fight_del_drop_item"; } }
    public override int Id { get { return 262322; } }

    public override void Load(BinaryReader br)
    {
        uid = br.ReadInt32();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
