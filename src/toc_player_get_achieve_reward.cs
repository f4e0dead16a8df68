using System.IO;

/// <summary>
/// Server reply player.get_achieve_reward: the fields in wire order, then sid.
/// </summary>
public class toc_player_get_achieve_reward : toc_base
{
    public int achieve_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_achieve_reward"; } }
    public override string Name { get { return "toc_player_get_achieve_reward"; } }
    public override int Id { get { return 131364; } }

    public override void Load(BinaryReader br)
    {
        achieve_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
