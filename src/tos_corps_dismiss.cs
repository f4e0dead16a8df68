using System.IO;

/// <summary>
/// Request corps.dismiss: the fields in wire order, then sid.
/// </summary>
public class tos_corps_dismiss : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "dismiss"; } }
    public override string Name { get { return "tos_corps_dismiss"; } }
    public override int Id { get { return 458818; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
