using System.IO;

/// <summary>
/// Server reply corps.change_name: the fields in wire order, then sid.
/// </summary>
public class toc_corps_change_name : toc_base
{
    public string corps_name;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "change_name"; } }
    public override string Name { get { return "toc_corps_change_name"; } }
    public override int Id { get { return 458817; } }

    public override void Load(BinaryReader br)
    {
        corps_name = LoadString(br);
        sid = br.ReadUInt32();
    }
}
