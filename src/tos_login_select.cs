using System.IO;

/// <summary>
/// Request login.select: the fields in wire order, then sid.
/// </summary>
public class tos_login_select : tos_base
{
    public long id;

    public override string Typ { get { return "login"; } }
    public override string Key { get { return "select"; } }
    public override string Name { get { return "tos_login_select"; } }
    public override int Id { get { return 65539; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(sid);
    }
}
