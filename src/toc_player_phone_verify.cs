using System.IO;

/// <summary>
/// Server reply player.phone_verify: the fields in wire order, then sid.
/// </summary>
public class toc_player_phone_verify : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "phone_verify"; } }
    public override string Name { get { return "toc_player_phone_verify"; } }
    public override int Id { get { return 131375; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
