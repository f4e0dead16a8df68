using System.IO;

/// <summary>
/// Request room.chat: the fields in wire order, then sid.
/// </summary>
public class tos_room_chat : tos_base
{
    public string msg;

    public override string Typ { get { return "room"; } }
    public override string Key { get { return "chat"; } }
    public override string Name { get { return "tos_room_chat"; } }
    public override int Id { get { return 393232; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, msg);
        bw.Write(sid);
    }
}
