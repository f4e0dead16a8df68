using System.IO;

/// <summary>
/// Server reply player.use_item: the fields in wire order, then sid.
/// </summary>
public class toc_player_use_item : toc_base
{
    public int item_uid;
    public int item_id;
    public int item_cnt;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "use_item"; } }
    public override string Name { get { return "toc_player_use_item"; } }
    public override int Id { get { return 131398; } }

    /// <summary>
    /// Shares Id 131398 with tos_player_use_item. Reads 16 bytes: three Int32, then sid.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        item_uid = br.ReadInt32();
        item_id = br.ReadInt32();
        item_cnt = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
