using System.IO;

/// <summary>
/// Server reply player.timelimit_gift_buy: the fields in wire order, then sid.
/// </summary>
public class toc_player_timelimit_gift_buy : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "timelimit_gift_buy"; } }
    public override string Name { get { return "toc_player_timelimit_gift_buy"; } }
    public override int Id { get { return 131391; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
