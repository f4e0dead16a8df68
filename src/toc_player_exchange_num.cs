using System.IO;

/// <summary>
/// Server reply player.exchange_num: the fields in wire order, then sid.
/// </summary>
public class toc_player_exchange_num : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "exchange_num"; } }
    public override string Name { get { return "toc_player_exchange_num"; } }
    public override int Id { get { return 131358; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
