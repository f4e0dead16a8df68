using System.IO;

/// <summary>
/// Request player.get_oldplayer_gift_info: the fields in wire order, then sid.
/// </summary>
public class tos_player_get_oldplayer_gift_info : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_oldplayer_gift_info"; } }
    public override string Name { get { return "tos_player_get_oldplayer_gift_info"; } }
    public override int Id { get { return 131367; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
