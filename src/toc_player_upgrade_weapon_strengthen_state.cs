using System.IO;

/// <summary>
/// Server reply player.upgrade_weapon_strengthen_state: the fields in wire order, then sid.
/// </summary>
public class toc_player_upgrade_weapon_strengthen_state : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "upgrade_weapon_strengthen_state"; } }
    public override string Name { get { return "toc_player_upgrade_weapon_strengthen_state"; } }
    public override int Id { get { return 131396; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
