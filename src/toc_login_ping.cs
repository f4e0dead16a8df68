using System.IO;

/// <summary>
/// Server reply login.ping: the fields in wire order, then sid.
/// </summary>
public class toc_login_ping : toc_base
{
    public float client_time;
    public float server_time;

    public override string Typ { get { return "login"; } }
    public override string Key { get { return "ping"; } }
    public override string Name { get { return "toc_login_ping"; } }
    public override int Id { get { return 65543; } }

    public override void Load(BinaryReader br)
    {
        client_time = br.ReadSingle();
        server_time = br.ReadSingle();
        sid = br.ReadUInt32();
    }
}
