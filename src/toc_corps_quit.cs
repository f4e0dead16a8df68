using System.IO;

/// <summary>
/// Server reply corps.quit: the fields in wire order, then sid.
/// </summary>
public class toc_corps_quit : toc_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "quit"; } }
    public override string Name { get { return "toc_corps_quit"; } }
    public override int Id { get { return 458827; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
