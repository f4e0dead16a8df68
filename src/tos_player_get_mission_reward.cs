using System.IO;

/// <summary>
/// Request player.get_mission_reward: the fields in wire order, then sid.
/// </summary>
public class tos_player_get_mission_reward : tos_base
{
    public int mission_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_mission_reward"; } }
    public override string Name { get { return "tos_player_get_mission_reward"; } }
    public override int Id { get { return 131366; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(mission_id);
        bw.Write(sid);
    }
}
