using System.IO;

/// <summary>
/// Server reply player.game_reward_times: the fields in wire order, then sid.
/// </summary>
public class toc_player_game_reward_times : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "game_reward_times"; } }
    public override string Name { get { return "toc_player_game_reward_times"; } }
    public override int Id { get { return 131362; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
