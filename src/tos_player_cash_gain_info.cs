using System.IO;

/// <summary>
/// Request player.cash_gain_info: the fields in wire order, then sid.
/// </summary>
public class tos_player_cash_gain_info : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "cash_gain_info"; } }
    public override string Name { get { return "tos_player_cash_gain_info"; } }
    public override int Id { get { return 131346; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
