using System.IO;

/// <summary>
/// Server reply corps.buylotterybox: the fields in wire order, then sid.
/// </summary>
public class toc_corps_buylotterybox : toc_base
{
    public int box_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "buylotterybox"; } }
    public override string Name { get { return "toc_corps_buylotterybox"; } }
    public override int Id { get { return 458813; } }

    public override void Load(BinaryReader br)
    {
        box_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
