using System.IO;

/// <summary>
/// Request player.recharge_switch: the fields in wire order, then sid.
/// </summary>
public class tos_player_recharge_switch : tos_base
{
    public int item_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "recharge_switch"; } }
    public override string Name { get { return "tos_player_recharge_switch"; } }
    public override int Id { get { return 131377; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(item_id);
        bw.Write(sid);
    }
}
