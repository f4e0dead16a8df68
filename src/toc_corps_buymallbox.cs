using System.IO;

/// <summary>
/// Server reply corps.buymallbox: the fields in wire order, then sid.
/// </summary>
public class toc_corps_buymallbox : toc_base
{
    public int box_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "buymallbox"; } }
    public override string Name { get { return "toc_corps_buymallbox"; } }
    public override int Id { get { return 458814; } }

    public override void Load(BinaryReader br)
    {
        box_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
