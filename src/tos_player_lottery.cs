using System.IO;

/// <summary>
/// Request player.lottery: the fields in wire order, then sid.
/// </summary>
public class tos_player_lottery : tos_base
{
    public int lottery_type;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "lottery"; } }
    public override string Name { get { return "tos_player_lottery"; } }
    public override int Id { get { return 131140; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(lottery_type);
        bw.Write(sid);
    }
}
