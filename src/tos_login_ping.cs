using System.IO;

/// <summary>
/// Request login.ping: the fields in wire order, then sid.
/// </summary>
public class tos_login_ping : tos_base
{
    public float client_time;
    public CDict info;

    public override string Typ { get { return "login"; } }
    public override string Key { get { return "ping"; } }
    public override string Name { get { return "tos_login_ping"; } }
    public override int Id { get { return 65543; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(client_time);
        SaveString(bw, CJsonHelper.Save(info));
        bw.Write(sid);
    }
}
