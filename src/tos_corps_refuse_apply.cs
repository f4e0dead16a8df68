using System.IO;

/// <summary>
/// Request corps.refuse_apply: the fields in wire order, then sid.
/// </summary>
public class tos_corps_refuse_apply : tos_base
{
    public long apply_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "refuse_apply"; } }
    public override string Name { get { return "tos_corps_refuse_apply"; } }
    public override int Id { get { return 458828; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(apply_id);
        bw.Write(sid);
    }
}
