using System.IO;

/// <summary>
/// Request room.info: the fields in wire order, then sid.
/// </summary>
public class tos_room_info : tos_base
{
    public override string Typ { get { return "room"; } }
    public override string Key { get { return "info"; } }
    public override string Name { get { return "tos_room_info"; } }
    public override int Id { get { return 393217; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
