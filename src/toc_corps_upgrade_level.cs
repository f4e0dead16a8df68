using System.IO;

/// <summary>
/// Server reply corps.upgrade_level: the fields in wire order, then sid.
/// </summary>
public class toc_corps_upgrade_level : toc_base
{
    public int level;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "upgrade_level"; } }
    public override string Name { get { return "toc_corps_upgrade_level"; } }
    public override int Id { get { return 458831; } }

    public override void Load(BinaryReader br)
    {
        level = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
