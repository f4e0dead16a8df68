using System.IO;

/// <summary>
/// Server reply player.edit_zone: the fields in wire order, then sid.
/// </summary>
public class toc_player_edit_zone : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "edit_zone"; } }
    public override string Name { get { return "toc_player_edit_zone"; } }
    public override int Id { get { return 131170; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
