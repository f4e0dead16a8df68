using System.IO;

/// <summary>
/// Server reply player.blackmarket_list: the fields in wire order, then sid.
/// </summary>
public class toc_player_blackmarket_list : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "blackmarket_list"; } }
    public override string Name { get { return "toc_player_blackmarket_list"; } }
    public override int Id { get { return 131343; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
