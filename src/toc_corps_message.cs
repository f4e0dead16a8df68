using System.IO;

/// <summary>
/// Server reply corps.message: the fields in wire order, then sid.
/// </summary>
public class toc_corps_message : toc_base
{
    public string type;
    public long pid;
    public string msg;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "message"; } }
    public override string Name { get { return "toc_corps_message"; } }
    public override int Id { get { return 458825; } }

    public override void Load(BinaryReader br)
    {
        type = LoadString(br);
        pid = br.ReadInt64();
        msg = LoadString(br);
        sid = br.ReadUInt32();
    }
}
