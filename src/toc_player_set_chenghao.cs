using System.IO;

/// <summary>
/// Server reply player.set_chenghao: the fields in wire order, then sid.
/// </summary>
public class toc_player_set_chenghao : toc_base
{
    public int chenghao;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_chenghao"; } }
    public override string Name { get { return "toc_player_set_chenghao"; } }
    public override int Id { get { return 131383; } }

    public override void Load(BinaryReader br)
    {
        chenghao = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
