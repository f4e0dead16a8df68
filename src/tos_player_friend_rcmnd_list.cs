using System.IO;

/// <summary>
/// Request player.friend_rcmnd_list: the fields in wire order, then sid.
/// </summary>
public class tos_player_friend_rcmnd_list : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "friend_rcmnd_list"; } }
    public override string Name { get { return "tos_player_friend_rcmnd_list"; } }
    public override int Id { get { return 131150; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
