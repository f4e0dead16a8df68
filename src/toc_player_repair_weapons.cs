using System.IO;

/// <summary>
/// Server reply player.repair_weapons: the fields in wire order, then sid.
/// </summary>
public class toc_player_repair_weapons : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "repair_weapons"; } }
    public override string Name { get { return "toc_player_repair_weapons"; } }
    public override int Id { get { return 131162; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
