using System.IO;

/// <summary>
/// Server reply login.create: the fields in wire order, then sid.
/// </summary>
public class toc_login_create : toc_base
{
    public long id;
    public string name;

    public override string Typ { get { return "login"; } }
    public override string Key { get { return "create"; } }
    public override string Name { get { return "toc_login_create"; } }
    public override int Id { get { return 65542; } }

    public override void Load(BinaryReader br)
    {
        id = br.ReadInt64();
        name = LoadString(br);
        sid = br.ReadUInt32();
    }
}
