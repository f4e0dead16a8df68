using System.IO;

/// <summary>
/// Request player.use_item: the fields in wire order, then sid.
/// </summary>
public class tos_player_use_item : tos_base
{
    public int item_uid;
    public int item_cnt;
    public int hero_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "use_item"; } }
    public override string Name { get { return "tos_player_use_item"; } }
    public override int Id { get { return 131398; } }

    public override void Save(BinaryWriter bw)
    {
        // Shares Id 131398 with toc_player_use_item. Writes three Int32 (12 bytes), then sid.
        bw.Write(item_uid);
        bw.Write(item_cnt);
        bw.Write(hero_id);
        bw.Write(sid);
    }
}
