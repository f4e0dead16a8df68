using System.IO;

/// <summary>
/// Request corps.apply_enter: the fields in wire order, then sid.
/// </summary>
public class tos_corps_apply_enter : tos_base
{
    public long corps_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "apply_enter"; } }
    public override string Name { get { return "tos_corps_apply_enter"; } }
    public override int Id { get { return 458812; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(corps_id);
        bw.Write(sid);
    }
}
