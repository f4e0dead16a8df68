using System.IO;

/// <summary>
/// Request corps.buylotterybox: the fields in wire order, then sid.
/// </summary>
public class tos_corps_buylotterybox : tos_base
{
    public int box_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "buylotterybox"; } }
    public override string Name { get { return "tos_corps_buylotterybox"; } }
    public override int Id { get { return 458813; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(box_id);
        bw.Write(sid);
    }
}
