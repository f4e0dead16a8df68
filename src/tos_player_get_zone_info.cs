using System.IO;

/// <summary>
/// Request player.get_zone_info: the fields in wire order, then sid.
/// </summary>
public class tos_player_get_zone_info : tos_base
{
    public long owner_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_zone_info"; } }
    public override string Name { get { return "tos_player_get_zone_info"; } }
    public override int Id { get { return 131169; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(owner_id);
        bw.Write(sid);
    }
}
