using System.IO;

/// <summary>
/// Server reply player.trigger_guide: the fields in wire order, then sid.
/// </summary>
public class toc_player_trigger_guide : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "trigger_guide"; } }
    public override string Name { get { return "toc_player_trigger_guide"; } }
    public override int Id { get { return 131393; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
