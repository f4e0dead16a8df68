/*
 * Decodes one corps reply from a binary stream. Load reads from the reader's current position, so
 * the order and width of each read must match what the server writes.
 */
using System.IO;

/// <summary>
/// Server reply corps.change_member_type: the fields in wire order, then sid.
/// </summary>
public class toc_corps_change_member_type : toc_base
{
    public long member_id;
    public int member_type;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "change_member_type"; } }
    public override string Name { get { return "toc_corps_change_member_type"; } }
    public override int Id { get { return 458816; } }

    public override void Load(BinaryReader br)
    {
        // An 8-byte id comes before the 4-byte type, so swapping these reads would misplace both
        // values and sid.
        member_id = br.ReadInt64();
        member_type = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
