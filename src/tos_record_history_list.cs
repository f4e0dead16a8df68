using System.IO;

/// <summary>
/// Request record.history_list: the fields in wire order, then sid.
/// </summary>
public class tos_record_history_list : tos_base
{
    public string game_type;
    public int level;
    public int page;

    public override string Typ { get { return "record"; } }
    public override string Key { get { return "history_list"; } }
    public override string Name { get { return "tos_record_history_list"; } }
    public override int Id { get { return 589825; } }

    public override void Save(BinaryWriter bw)
    {
        // game_type goes through SaveString, then level and page as Int32, then sid, in that
        // order.
        SaveString(bw, game_type);
        bw.Write(level);
        bw.Write(page);
        bw.Write(sid);
    }
}
