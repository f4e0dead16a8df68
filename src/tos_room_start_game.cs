using System.IO;

/// <summary>
/// Request room.start_game: the fields in wire order, then sid.
/// </summary>
public class tos_room_start_game : tos_base
{
    public override string Typ { get { return "room"; } }
    public override string Key { get { return "start_game"; } }
    public override string Name { get { return "tos_room_start_game"; } }
    public override int Id { get { return 393235; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
