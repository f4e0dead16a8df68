using System.IO;

/// <summary>
/// Request player.del_item: the fields in wire order, then sid.
/// </summary>
public class tos_player_del_item : tos_base
{
    public int uid;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "del_item"; } }
    public override string Name { get { return "tos_player_del_item"; } }
    public override int Id { get { return 131404; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(uid);
        bw.Write(sid);
    }
}
