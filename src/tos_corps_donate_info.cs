using System.IO;

/// <summary>
/// Request corps.donate_info: the fields in wire order, then sid.
/// </summary>
public class tos_corps_donate_info : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "donate_info"; } }
    public override string Name { get { return "tos_corps_donate_info"; } }
    public override int Id { get { return 458819; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
