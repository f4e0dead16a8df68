using System.IO;

/// <summary>
/// Request player.del_friend: the fields in wire order, then sid.
/// </summary>
public class tos_player_del_friend : tos_base
{
    public long friend_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "del_friend"; } }
    public override string Name { get { return "tos_player_del_friend"; } }
    public override int Id { get { return 131352; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(friend_id);
        bw.Write(sid);
    }
}
