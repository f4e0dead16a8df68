using System.IO;

/// <summary>
/// Server reply player.update_tag: the fields in wire order, then sid.
/// </summary>
public class toc_player_update_tag : toc_base
{
    public int tag_id;
    public int value;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "update_tag"; } }
    public override string Name { get { return "toc_player_update_tag"; } }
    public override int Id { get { return 131395; } }

    public override void Load(BinaryReader br)
    {
        tag_id = br.ReadInt32();
        value = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
