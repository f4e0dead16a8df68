using System.IO;

/// <summary>
/// Server reply player.use_exchange_code: the fields in wire order, then sid.
/// </summary>
public class toc_player_use_exchange_code : toc_base
{
    public string exchange_code;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "use_exchange_code"; } }
    public override string Name { get { return "toc_player_use_exchange_code"; } }
    public override int Id { get { return 131397; } }

    public override void Load(BinaryReader br)
    {
        exchange_code = LoadString(br);
        sid = br.ReadUInt32();
    }
}
