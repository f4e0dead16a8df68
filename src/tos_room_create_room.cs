using System.IO;

/// <summary>
/// Request room.create_room: the fields in wire order, then sid.
/// </summary>
public class tos_room_create_room : tos_base
{
    public override string Typ { get { return "room"; } }
    public override string Key { get { return "create_room"; } }
    public override string Name { get { return "tos_room_create_room"; } }
    public override int Id { get { return 393233; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
