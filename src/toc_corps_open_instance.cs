using System.IO;

/// <summary>
/// Server reply corps.open_instance: the fields in wire order, then sid.
/// </summary>
public class toc_corps_open_instance : toc_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "open_instance"; } }
    public override string Name { get { return "toc_corps_open_instance"; } }
    public override int Id { get { return 458826; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
