using System.IO;

/// <summary>
/// Request player.get_event: the fields in wire order, then sid.
/// </summary>
public class tos_player_get_event : tos_base
{
    public int id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_event"; } }
    public override string Name { get { return "tos_player_get_event"; } }
    public override int Id { get { return 131405; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(sid);
    }
}
