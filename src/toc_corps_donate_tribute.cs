using System.IO;

/// <summary>
/// Server reply corps.donate_tribute: the fields in wire order, then sid.
/// </summary>
public class toc_corps_donate_tribute : toc_base
{
    public int type;
    public int tribute;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "donate_tribute"; } }
    public override string Name { get { return "toc_corps_donate_tribute"; } }
    public override int Id { get { return 458820; } }

    public override void Load(BinaryReader br)
    {
        type = br.ReadInt32();
        tribute = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
