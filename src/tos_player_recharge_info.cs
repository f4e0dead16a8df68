using System.IO;

/// <summary>
/// Request player.recharge_info: the fields in wire order, then sid.
/// </summary>
public class tos_player_recharge_info : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "recharge_info"; } }
    public override string Name { get { return "tos_player_recharge_info"; } }
    public override int Id { get { return 131137; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
