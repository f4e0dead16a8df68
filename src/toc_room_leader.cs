using System.IO;

/// <summary>
/// Server reply room.leader: the fields in wire order, then sid.
/// </summary>
public class toc_room_leader : toc_base
{
    public long leader;

    public override string Typ { get { return "room"; } }
    public override string Key { get { return "leader"; } }
    public override string Name { get { return "toc_room_leader"; } }
    public override int Id { get { return 393236; } }

    public override void Load(BinaryReader br)
    {
        leader = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
