using System.IO;

/// <summary>
/// Server reply player.set_icon: the fields in wire order, then sid.
/// </summary>
public class toc_player_set_icon : toc_base
{
    public int icon;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_icon"; } }
    public override string Name { get { return "toc_player_set_icon"; } }
    public override int Id { get { return 131386; } }

    public override void Load(BinaryReader br)
    {
        icon = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
