using System.IO;

/// <summary>
/// Request corps.get_activeness_reward: the fields in wire order, then sid.
/// </summary>
public class tos_corps_get_activeness_reward : tos_base
{
    public int reward_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "get_activeness_reward"; } }
    public override string Name { get { return "tos_corps_get_activeness_reward"; } }
    public override int Id { get { return 458821; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(reward_id);
        bw.Write(sid);
    }
}
