using System.IO;

/// <summary>
/// Request player.comfirm_offline_msg: the fields in wire order, then sid.
/// </summary>
public class tos_player_comfirm_offline_msg : tos_base
{
    public long player_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "comfirm_offline_msg"; } }
    public override string Name { get { return "tos_player_comfirm_offline_msg"; } }
    public override int Id { get { return 131402; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(player_id);
        bw.Write(sid);
    }
}
