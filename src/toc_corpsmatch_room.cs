using System.IO;

/// <summary>
/// Server reply corpsmatch.room: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_room : toc_base
{
    public int id;

    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "room"; } }
    public override string Name { get { return "toc_corpsmatch_room"; } }
    public override int Id { get { return 524314; } }

    public override void Load(BinaryReader br)
    {
        id = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
