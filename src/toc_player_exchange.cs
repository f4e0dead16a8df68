using System.IO;

/// <summary>
/// Server reply player.exchange: the fields in wire order, then sid.
/// </summary>
public class toc_player_exchange : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "exchange"; } }
    public override string Name { get { return "toc_player_exchange"; } }
    public override int Id { get { return 131357; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
