using System.IO;

/// <summary>
/// Server reply corps.update_notice: the fields in wire order, then sid.
/// </summary>
public class toc_corps_update_notice : toc_base
{
    public string notice;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "update_notice"; } }
    public override string Name { get { return "toc_corps_update_notice"; } }
    public override int Id { get { return 458830; } }

    public override void Load(BinaryReader br)
    {
        notice = LoadString(br);
        sid = br.ReadUInt32();
    }
}
