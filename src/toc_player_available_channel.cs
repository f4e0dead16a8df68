using System.IO;

/// <summary>
/// Server reply player.available_channel: the fields in wire order, then sid.
/// </summary>
public class toc_player_available_channel : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "available_channel"; } }
    public override string Name { get { return "toc_player_available_channel"; } }
    public override int Id { get { return 131342; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
