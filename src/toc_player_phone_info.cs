using System.IO;

/// <summary>
/// Server reply player.phone_info: the fields in wire order, then sid.
/// </summary>
public class toc_player_phone_info : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "phone_info"; } }
    public override string Name { get { return "toc_player_phone_info"; } }
    public override int Id { get { return 131373; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
