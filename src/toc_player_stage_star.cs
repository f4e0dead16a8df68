using System.IO;

/// <summary>
/// Server reply player.stage_star: the fields in wire order, then sid.
/// </summary>
public class toc_player_stage_star : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "stage_star"; } }
    public override string Name { get { return "toc_player_stage_star"; } }
    public override int Id { get { return 131387; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
