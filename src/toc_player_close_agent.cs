using System.IO;

/// <summary>
/// Server reply player.close_agent: the fields in wire order, then sid.
/// </summary>
public class toc_player_close_agent : toc_base
{
    public int reason;
    public string msg;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "close_agent"; } }
    public override string Name { get { return "toc_player_close_agent"; } }
    public override int Id { get { return 131348; } }

    public override void Load(BinaryReader br)
    {
        reason = br.ReadInt32();
        msg = LoadString(br);
        sid = br.ReadUInt32();
    }
}
