using System.IO;

/// <summary>
/// Request login.create: the fields in wire order, then sid.
/// </summary>
public class tos_login_create : tos_base
{
    public string name;

    public override string Typ { get { return "login"; } }
    public override string Key { get { return "create"; } }
    public override string Name { get { return "tos_login_create"; } }
    public override int Id { get { return 65542; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, name);
        bw.Write(sid);
    }
}
