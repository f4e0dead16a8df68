using System.IO;

/// <summary>
/// Server reply player.get_mission_reward: the fields in wire order, then sid.
/// </summary>
public class toc_player_get_mission_reward : toc_base
{
    public int mission_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_mission_reward"; } }
    public override string Name { get { return "toc_player_get_mission_reward"; } }
    public override int Id { get { return 131366; } }

    public override void Load(BinaryReader br)
    {
        mission_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
