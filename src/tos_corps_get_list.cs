using System.IO;

/// <summary>
/// Request corps.get_list: the fields in wire order, then sid.
/// </summary>
public class tos_corps_get_list : tos_base
{
    public int page;
    public int type;
    public string corps_name;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "get_list"; } }
    public override string Name { get { return "tos_corps_get_list"; } }
    public override int Id { get { return 458757; } }

    public override void Save(BinaryWriter bw)
    {
        // page and type write 4 bytes each, then the name through SaveString, then sid. Keep this
        // order.
        bw.Write(page);
        bw.Write(type);
        SaveString(bw, corps_name);
        bw.Write(sid);
    }
}
