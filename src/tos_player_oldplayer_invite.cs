using System.IO;

/// <summary>
/// Request player.oldplayer_invite: the fields in wire order, then sid.
/// </summary>
public class tos_player_oldplayer_invite : tos_base
{
    public long player_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "oldplayer_invite"; } }
    public override string Name { get { return "tos_player_oldplayer_invite"; } }
    public override int Id { get { return 131412; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(player_id);
        bw.Write(sid);
    }
}
