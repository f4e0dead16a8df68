using System.IO;

/// <summary>
/// Request player.mission_data: the fields in wire order, then sid.
/// </summary>
public class tos_player_mission_data : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "mission_data"; } }
    public override string Name { get { return "tos_player_mission_data"; } }
    public override int Id { get { return 131183; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
