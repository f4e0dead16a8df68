using System.IO;

/// <summary>
/// Server reply corps.apply_enter: the fields in wire order, then sid.
/// </summary>
public class toc_corps_apply_enter : toc_base
{
    public long corps_id;
    public bool is_preparing;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "apply_enter"; } }
    public override string Name { get { return "toc_corps_apply_enter"; } }
    public override int Id { get { return 458812; } }

    public override void Load(BinaryReader br)
    {
        corps_id = br.ReadInt64();
        is_preparing = br.ReadBoolean();
        sid = br.ReadUInt32();
    }
}
