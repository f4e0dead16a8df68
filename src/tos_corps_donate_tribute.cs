using System.IO;

/// <summary>
/// Request corps.donate_tribute: the fields in wire order, then sid.
/// </summary>
public class tos_corps_donate_tribute : tos_base
{
    public int type;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "donate_tribute"; } }
    public override string Name { get { return "tos_corps_donate_tribute"; } }
    public override int Id { get { return 458820; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(type);
        bw.Write(sid);
    }
}
