using System.IO;

/// <summary>
/// Request player.take_event_reward: the fields in wire order, then sid.
/// </summary>
public class tos_player_take_event_reward : tos_base
{
    public int event_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "take_event_reward"; } }
    public override string Name { get { return "tos_player_take_event_reward"; } }
    public override int Id { get { return 131390; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(event_id);
        bw.Write(sid);
    }
}
