using System.IO;

/// <summary>
/// Request corps.change_name: the fields in wire order, then sid.
/// </summary>
public class tos_corps_change_name : tos_base
{
    public string corps_name;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "change_name"; } }
    public override string Name { get { return "tos_corps_change_name"; } }
    public override int Id { get { return 458817; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, corps_name);
        bw.Write(sid);
    }
}
