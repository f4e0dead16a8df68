using System.IO;

/// <summary>
/// Request player.recharge_welfare_list: the fields in wire order, then sid.
/// </summary>
public class tos_player_recharge_welfare_list : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "recharge_welfare_list"; } }
    public override string Name { get { return "tos_player_recharge_welfare_list"; } }
    public override int Id { get { return 131378; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
