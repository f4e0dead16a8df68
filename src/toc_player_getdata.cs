using System.IO;

/// <summary>
/// Server reply player.getdata: the fields in wire order, then sid.
/// </summary>
public class toc_player_getdata : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "getdata"; } }
    public override string Name { get { return "toc_player_getdata"; } }
    public override int Id { get { return 131368; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
