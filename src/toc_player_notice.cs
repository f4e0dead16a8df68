using System.IO;

/// <summary>
/// Server reply player.notice: the fields in wire order, then sid.
/// </summary>
public class toc_player_notice : toc_base
{
    public int type;
    public string msg;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "notice"; } }
    public override string Name { get { return "toc_player_notice"; } }
    public override int Id { get { return 131371; } }

    public override void Load(BinaryReader br)
    {
        type = br.ReadInt32();
        msg = LoadString(br);
        sid = br.ReadUInt32();
    }
}
