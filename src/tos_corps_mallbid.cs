using System.IO;

/// <summary>
/// Request corps.mallbid: the fields in wire order, then sid.
/// </summary>
public class tos_corps_mallbid : tos_base
{
    public int box_id;
    public int mall_id;
    public int bid_price;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "mallbid"; } }
    public override string Name { get { return "tos_corps_mallbid"; } }
    public override int Id { get { return 458824; } }

    public override void Save(BinaryWriter bw)
    {
        // Writes 12 bytes of Int32 in this order, then sid; the server reads them by position.
        bw.Write(box_id);
        bw.Write(mall_id);
        bw.Write(bid_price);
        bw.Write(sid);
    }
}
