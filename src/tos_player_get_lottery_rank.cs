using System.IO;

/// <summary>
/// Request player.get_lottery_rank: the fields in wire order, then sid.
/// </summary>
public class tos_player_get_lottery_rank : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_lottery_rank"; } }
    public override string Name { get { return "tos_player_get_lottery_rank"; } }
    public override int Id { get { return 131141; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
