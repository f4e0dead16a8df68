using System.IO;

/// <summary>
/// Request room.leave_room: the fields in wire order, then sid.
/// </summary>
public class tos_room_leave_room : tos_base
{
    public override string Typ { get { return "room"; } }
    public override string Key { get { return "leave_room"; } }
    public override string Name { get { return "tos_room_leave_room"; } }
    public override int Id { get { return 393234; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
