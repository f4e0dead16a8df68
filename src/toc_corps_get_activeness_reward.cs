using System.IO;

/// <summary>
/// Server reply corps.get_activeness_reward: the fields in wire order, then sid.
/// </summary>
public class toc_corps_get_activeness_reward : toc_base
{
    public int reward_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "get_activeness_reward"; } }
    public override string Name { get { return "toc_corps_get_activeness_reward"; } }
    public override int Id { get { return 458821; } }

    public override void Load(BinaryReader br)
    {
        reward_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
