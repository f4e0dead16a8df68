using System.IO;

/// <summary>
/// Request corps.recmd_list: the fields in wire order, then sid.
/// </summary>
public class tos_corps_recmd_list : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "recmd_list"; } }
    public override string Name { get { return "tos_corps_recmd_list"; } }
    public override int Id { get { return 458790; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
