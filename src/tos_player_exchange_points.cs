using System.IO;

/// <summary>
/// Request player.exchange_points: the fields in wire order, then sid.
/// </summary>
public class tos_player_exchange_points : tos_base
{
    public int id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "exchange_points"; } }
    public override string Name { get { return "tos_player_exchange_points"; } }
    public override int Id { get { return 131146; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(sid);
    }
}
