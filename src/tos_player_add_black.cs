using System.IO;

/// <summary>
/// Request player.add_black: the fields in wire order, then sid.
/// </summary>
public class tos_player_add_black : tos_base
{
    public long black_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "add_black"; } }
    public override string Name { get { return "tos_player_add_black"; } }
    public override int Id { get { return 131338; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(black_id);
        bw.Write(sid);
    }
}
