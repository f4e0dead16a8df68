using System.IO;

/// <summary>
/// Request player.log_event: the fields in wire order, then sid.
/// </summary>
public class tos_player_log_event : tos_base
{
    public int event_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "log_event"; } }
    public override string Name { get { return "tos_player_log_event"; } }
    public override int Id { get { return 131410; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(event_id);
        bw.Write(sid);
    }
}
