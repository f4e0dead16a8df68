using System.IO;

/// <summary>
/// Server reply player.get_foundation_reward: the fields in wire order, then sid.
/// </summary>
public class toc_player_get_foundation_reward : toc_base
{
    public int id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_foundation_reward"; } }
    public override string Name { get { return "toc_player_get_foundation_reward"; } }
    public override int Id { get { return 131365; } }

    public override void Load(BinaryReader br)
    {
        id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
