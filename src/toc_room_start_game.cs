using System.IO;

/// <summary>
/// Server reply room.start_game: the fields in wire order, then sid.
/// </summary>
public class toc_room_start_game : toc_base
{
    public override string Typ { get { return "room"; } }
    public override string Key { get { return "start_game"; } }
    public override string Name { get { return "toc_room_start_game"; } }
    public override int Id { get { return 393235; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
