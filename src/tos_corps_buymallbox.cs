using System.IO;

/// <summary>
/// Request corps.buymallbox: the fields in wire order, then sid.
/// </summary>
public class tos_corps_buymallbox : tos_base
{
    public int box_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "buymallbox"; } }
    public override string Name { get { return "tos_corps_buymallbox"; } }
    public override int Id { get { return 458814; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(box_id);
        bw.Write(sid);
    }
}
