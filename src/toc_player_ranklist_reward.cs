using System.IO;

/// <summary>
/// Server reply player.ranklist_reward: the fields in wire order, then sid.
/// </summary>
public class toc_player_ranklist_reward : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "ranklist_reward"; } }
    public override string Name { get { return "toc_player_ranklist_reward"; } }
    public override int Id { get { return 131376; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
