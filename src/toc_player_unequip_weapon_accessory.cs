using System.IO;

/// <summary>
/// Server reply player.unequip_weapon_accessory: the fields in wire order, then sid.
/// </summary>
public class toc_player_unequip_weapon_accessory : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "unequip_weapon_accessory"; } }
    public override string Name { get { return "toc_player_unequip_weapon_accessory"; } }
    public override int Id { get { return 131394; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
