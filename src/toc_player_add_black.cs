using System.IO;

/// <summary>
/// Server reply player.add_black: the fields in wire order, then sid.
/// </summary>
public class toc_player_add_black : toc_base
{
    public long black_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "add_black"; } }
    public override string Name { get { return "toc_player_add_black"; } }
    public override int Id { get { return 131338; } }

    public override void Load(BinaryReader br)
    {
        black_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
