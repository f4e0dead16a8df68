using System.IO;

/// <summary>
/// Server reply player.first_recharge_welfare: the fields in wire order, then sid.
/// </summary>
public class toc_player_first_recharge_welfare : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "first_recharge_welfare"; } }
    public override string Name { get { return "toc_player_first_recharge_welfare"; } }
    public override int Id { get { return 131361; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
