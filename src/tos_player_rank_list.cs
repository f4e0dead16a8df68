using System.IO;

/// <summary>
/// Request player.rank_list: the fields in wire order, then sid.
/// </summary>
public class tos_player_rank_list : tos_base
{
    public string name;
    public int page;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "rank_list"; } }
    public override string Name { get { return "tos_player_rank_list"; } }
    public override int Id { get { return 131086; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, name);
        bw.Write(page);
        bw.Write(sid);
    }
}
