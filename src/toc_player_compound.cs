using System.IO;

/// <summary>
/// Server reply player.compound: the fields in wire order, then sid.
/// </summary>
public class toc_player_compound : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "compound"; } }
    public override string Name { get { return "toc_player_compound"; } }
    public override int Id { get { return 131349; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
