using System.IO;

/// <summary>
/// Server reply player.blackmarket_notice: the fields in wire order, then sid.
/// </summary>
public class toc_player_blackmarket_notice : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "blackmarket_notice"; } }
    public override string Name { get { return "toc_player_blackmarket_notice"; } }
    public override int Id { get { return 131344; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
