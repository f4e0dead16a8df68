using System.IO;

/// <summary>
/// Server reply player.buy_item: the fields in wire order, then sid.
/// </summary>
public class toc_player_buy_item : toc_base
{
    public int item_id;
    public int item_cnt;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "buy_item"; } }
    public override string Name { get { return "toc_player_buy_item"; } }
    public override int Id { get { return 131345; } }

    public override void Load(BinaryReader br)
    {
        item_id = br.ReadInt32();
        item_cnt = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
