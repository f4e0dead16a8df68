using System.IO;

/// <summary>
/// Server reply player.anti_addiction: the fields in wire order, then sid.
/// </summary>
public class toc_player_anti_addiction : toc_base
{
    public int anti_addiction;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "anti_addiction"; } }
    public override string Name { get { return "toc_player_anti_addiction"; } }
    public override int Id { get { return 131341; } }

    public override void Load(BinaryReader br)
    {
        anti_addiction = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
