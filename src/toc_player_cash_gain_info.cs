using System.IO;

/// <summary>
/// Server reply player.cash_gain_info: the fields in wire order, then sid.
/// </summary>
public class toc_player_cash_gain_info : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "cash_gain_info"; } }
    public override string Name { get { return "toc_player_cash_gain_info"; } }
    public override int Id { get { return 131346; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
