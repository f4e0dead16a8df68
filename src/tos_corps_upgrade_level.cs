using System.IO;

/// <summary>
/// Request corps.upgrade_level: the fields in wire order, then sid.
/// </summary>
public class tos_corps_upgrade_level : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "upgrade_level"; } }
    public override string Name { get { return "tos_corps_upgrade_level"; } }
    public override int Id { get { return 458831; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
