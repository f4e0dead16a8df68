using System.IO;

/// <summary>
/// Server reply player.diamond2eventcoin_002: the fields in wire order, then sid.
/// </summary>
public class toc_player_diamond2eventcoin_002 : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "diamond2eventcoin_002"; } }
    public override string Name { get { return "toc_player_diamond2eventcoin_002"; } }
    public override int Id { get { return 131354; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
