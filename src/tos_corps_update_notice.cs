using System.IO;

/// <summary>
/// Request corps.update_notice: the fields in wire order, then sid.
/// </summary>
public class tos_corps_update_notice : tos_base
{
    public string notice;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "update_notice"; } }
    public override string Name { get { return "tos_corps_update_notice"; } }
    public override int Id { get { return 458830; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, notice);
        bw.Write(sid);
    }
}
