using System.IO;

/// <summary>
/// Server reply player.take_event_reward: the fields in wire order, then sid.
/// </summary>
public class toc_player_take_event_reward : toc_base
{
    public int event_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "take_event_reward"; } }
    public override string Name { get { return "toc_player_take_event_reward"; } }
    public override int Id { get { return 131390; } }

    public override void Load(BinaryReader br)
    {
        event_id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
