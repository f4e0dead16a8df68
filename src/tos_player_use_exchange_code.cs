using System.IO;

/// <summary>
/// Request player.use_exchange_code: the fields in wire order, then sid.
/// </summary>
public class tos_player_use_exchange_code : tos_base
{
    public string exchange_code;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "use_exchange_code"; } }
    public override string Name { get { return "tos_player_use_exchange_code"; } }
    public override int Id { get { return 131397; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, exchange_code);
        bw.Write(sid);
    }
}
