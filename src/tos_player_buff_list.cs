using System.IO;

/// <summary>
/// Request player.buff_list: the fields in wire order, then sid.
/// </summary>
public class tos_player_buff_list : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "buff_list"; } }
    public override string Name { get { return "tos_player_buff_list"; } }
    public override int Id { get { return 131122; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
