using System.IO;

/// <summary>
/// Request player.get_recharge_welfare: the fields in wire order, then sid.
/// </summary>
public class tos_player_get_recharge_welfare : tos_base
{
    public int id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_recharge_welfare"; } }
    public override string Name { get { return "tos_player_get_recharge_welfare"; } }
    public override int Id { get { return 131407; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(sid);
    }
}
