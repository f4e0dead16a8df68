using System.IO;

/// <summary>
/// Request player.get_welfare_reward: the fields in wire order, then sid.
/// </summary>
public class tos_player_get_welfare_reward : tos_base
{
    public int id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_welfare_reward"; } }
    public override string Name { get { return "tos_player_get_welfare_reward"; } }
    public override int Id { get { return 131408; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(sid);
    }
}
