using System.IO;

/// <summary>
/// Server reply player.phone_code: the fields in wire order, then sid.
/// </summary>
public class toc_player_phone_code : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "phone_code"; } }
    public override string Name { get { return "toc_player_phone_code"; } }
    public override int Id { get { return 131372; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
