using System.IO;

/// <summary>
/// Request player.del_black: the fields in wire order, then sid.
/// </summary>
public class tos_player_del_black : tos_base
{
    public long black_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "del_black"; } }
    public override string Name { get { return "tos_player_del_black"; } }
    public override int Id { get { return 131351; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(black_id);
        bw.Write(sid);
    }
}
