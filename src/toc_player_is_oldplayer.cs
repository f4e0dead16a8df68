using System.IO;

/// <summary>
/// Server reply player.is_oldplayer: the fields in wire order, then sid.
/// </summary>
public class toc_player_is_oldplayer : toc_base
{
    public int is_invited;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "is_oldplayer"; } }
    public override string Name { get { return "toc_player_is_oldplayer"; } }
    public override int Id { get { return 131369; } }

    public override void Load(BinaryReader br)
    {
        is_invited = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
