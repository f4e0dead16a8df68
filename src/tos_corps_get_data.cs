using System.IO;

/// <summary>
/// Request corps.get_data: the fields in wire order, then sid.
/// </summary>
public class tos_corps_get_data : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "get_data"; } }
    public override string Name { get { return "tos_corps_get_data"; } }
    public override int Id { get { return 458834; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
