using System.IO;

/// <summary>
/// Request player.exchange: the fields in wire order, then sid.
/// </summary>
public class tos_player_exchange : tos_base
{
    public int type;
    public int id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "exchange"; } }
    public override string Name { get { return "tos_player_exchange"; } }
    public override int Id { get { return 131357; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(type);
        bw.Write(id);
        bw.Write(sid);
    }
}
