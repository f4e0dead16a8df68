using System.IO;

/// <summary>
/// Server reply login.verify_old: the fields in wire order, then sid.
/// </summary>
public class toc_login_verify_old : toc_base
{
    public string uid;

    public override string Typ { get { return "login"; } }
    public override string Key { get { return "verify_old"; } }
    public override string Name { get { return "toc_login_verify_old"; } }
    public override int Id { get { return 65544; } }

    public override void Load(BinaryReader br)
    {
        uid = LoadString(br);
        sid = br.ReadUInt32();
    }
}
