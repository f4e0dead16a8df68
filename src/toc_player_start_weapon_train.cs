using System.IO;

/// <summary>
/// Server reply player.start_weapon_train: the fields in wire order, then sid.
/// </summary>
public class toc_player_start_weapon_train : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "start_weapon_train"; } }
    public override string Name { get { return "toc_player_start_weapon_train"; } }
    public override int Id { get { return 131388; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
