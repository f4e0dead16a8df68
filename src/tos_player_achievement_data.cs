using System.IO;

/// <summary>
/// Request player.achievement_data: the fields in wire order, then sid.
/// </summary>
public class tos_player_achievement_data : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "achievement_data"; } }
    public override string Name { get { return "tos_player_achievement_data"; } }
    public override int Id { get { return 131171; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
