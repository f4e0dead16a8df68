using System.IO;

/// <summary>
/// Server reply player.new_exchange_lottery: the fields in wire order, then sid.
/// </summary>
public class toc_player_new_exchange_lottery : toc_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "new_exchange_lottery"; } }
    public override string Name { get { return "toc_player_new_exchange_lottery"; } }
    public override int Id { get { return 131370; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
