/*
 * Decodes one corps reply. Load reads three 4-byte integers, then a 4-byte sid, so it takes 16
 * bytes in all.
 */
using System.IO;

/// <summary>
/// Server reply corps.mallbid: the fields in wire order, then sid.
/// </summary>
public class toc_corps_mallbid : toc_base
{
    public int box_id;
    public int mall_id;
    public int bid_price;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "mallbid"; } }
    public override string Name { get { return "toc_corps_mallbid"; } }
    public override int Id { get { return 458824; } }

    public override void Load(BinaryReader br)
    {
        // The values carry no tags, so moving any of these reads would swap box_id, mall_id and
        // bid_price.
        box_id = br.ReadInt32();
        mall_id = br.ReadInt32();
        bid_price = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
