using System.IO;

/// <summary>
/// Request corps.start_instance: the fields in wire order, then sid.
/// </summary>
public class tos_corps_start_instance : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "start_instance"; } }
    public override string Name { get { return "tos_corps_start_instance"; } }
    public override int Id { get { return 458836; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
