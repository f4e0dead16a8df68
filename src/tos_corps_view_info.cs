using System.IO;

/// <summary>
/// Request corps.view_info: the fields in wire order, then sid.
/// </summary>
public class tos_corps_view_info : tos_base
{
    public long corps_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "view_info"; } }
    public override string Name { get { return "tos_corps_view_info"; } }
    public override int Id { get { return 458833; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(corps_id);
        bw.Write(sid);
    }
}
