using System.IO;

/// <summary>
/// Server reply player.critical_msg: the fields in wire order, then sid.
/// </summary>
public class toc_player_critical_msg : toc_base
{
    public string msg;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "critical_msg"; } }
    public override string Name { get { return "toc_player_critical_msg"; } }
    public override int Id { get { return 131350; } }

    public override void Load(BinaryReader br)
    {
        msg = LoadString(br);
        sid = br.ReadUInt32();
    }
}
