using System.IO;

/// <summary>
/// Server reply corps.uselottery: the fields in wire order, then sid.
/// </summary>
public class toc_corps_uselottery : toc_base
{
    public int star;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "uselottery"; } }
    public override string Name { get { return "toc_corps_uselottery"; } }
    public override int Id { get { return 458832; } }

    public override void Load(BinaryReader br)
    {
        star = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
