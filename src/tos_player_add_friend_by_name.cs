using System.IO;

/// <summary>
/// Request player.add_friend_by_name: the fields in wire order, then sid.
/// </summary>
public class tos_player_add_friend_by_name : tos_base
{
    public string friend_name;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "add_friend_by_name"; } }
    public override string Name { get { return "tos_player_add_friend_by_name"; } }
    public override int Id { get { return 131400; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, friend_name);
        bw.Write(sid);
    }
}
