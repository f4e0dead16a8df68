using System.IO;

/// <summary>
/// Server reply player.stop_weapon_train: the fields in wire order, then sid.
/// </summary>
public class toc_player_stop_weapon_train : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "stop_weapon_train"; } }
    public override string Name { get { return "toc_player_stop_weapon_train"; } }
    public override int Id { get { return 131389; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
