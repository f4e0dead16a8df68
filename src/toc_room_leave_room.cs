using System.IO;

/// <summary>
/// Server reply room.leave_room: the fields in wire order, then sid.
/// </summary>
public class toc_room_leave_room : toc_base
{
    public long player;
    public string reason;

    public override string Typ { get { return "room"; } }
    public override string Key { get { return "leave_room"; } }
    public override string Name { get { return "toc_room_leave_room"; } }
    public override int Id { get { return 393234; } }

    public override void Load(BinaryReader br)
    {
        player = br.ReadInt64();
        reason = LoadString(br);
        sid = br.ReadUInt32();
    }
}
