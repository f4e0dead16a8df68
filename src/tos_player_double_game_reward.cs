using System.IO;

/// <summary>
/// Request player.double_game_reward: the fields in wire order, then sid.
/// </summary>
public class tos_player_double_game_reward : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "double_game_reward"; } }
    public override string Name { get { return "tos_player_double_game_reward"; } }
    public override int Id { get { return 131355; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
