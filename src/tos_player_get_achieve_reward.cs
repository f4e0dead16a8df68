using System.IO;

/// <summary>
/// Request player.get_achieve_reward: the fields in wire order, then sid.
/// </summary>
public class tos_player_get_achieve_reward : tos_base
{
    public int achieve_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_achieve_reward"; } }
    public override string Name { get { return "tos_player_get_achieve_reward"; } }
    public override int Id { get { return 131364; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(achieve_id);
        bw.Write(sid);
    }
}
