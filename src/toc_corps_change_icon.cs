using System.IO;

/// <summary>
/// Server reply corps.change_icon: the fields in wire order, then sid.
/// </summary>
public class toc_corps_change_icon : toc_base
{
    public int logo_pannel;
    public int logo_icon;
    public int logo_color;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "change_icon"; } }
    public override string Name { get { return "toc_corps_change_icon"; } }
    public override int Id { get { return 458815; } }

    /// <summary>
    /// Reads 16 bytes: three little-endian Int32, then the UInt32 sid. Reordering these reads
    /// shifts every later value.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        logo_pannel = br.ReadInt32();
        logo_icon = br.ReadInt32();
        logo_color = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
