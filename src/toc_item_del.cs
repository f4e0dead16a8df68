using System.IO;

/// <summary>
/// Server reply item.del: the fields in wire order, then sid.
/// </summary>
public class toc_item_del : toc_base
{
    public int uid;

    public override string Typ { get { return "item"; } }
    public override string Key { get { return "del"; } }
    public override string Name { get { return "toc_item_del"; } }
    public override int Id { get { return 196611; } }

    public override void Load(BinaryReader br)
    {
        uid = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
