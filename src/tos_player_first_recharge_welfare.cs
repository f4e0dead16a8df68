using System.IO;

/// <summary>
/// Request player.first_recharge_welfare: the fields in wire order, then sid.
/// </summary>
public class tos_player_first_recharge_welfare : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "first_recharge_welfare"; } }
    public override string Name { get { return "tos_player_first_recharge_welfare"; } }
    public override int Id { get { return 131361; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
