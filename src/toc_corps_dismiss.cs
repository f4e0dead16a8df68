using System.IO;

/// <summary>
/// Server reply corps.dismiss: the fields in wire order, then sid.
/// </summary>
public class toc_corps_dismiss : toc_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "dismiss"; } }
    public override string Name { get { return "toc_corps_dismiss"; } }
    public override int Id { get { return 458818; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
