using System.IO;

/// <summary>
/// Request corps.change_member_type: the fields in wire order, then sid.
/// </summary>
public class tos_corps_change_member_type : tos_base
{
    public long member_id;
    public int member_type;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "change_member_type"; } }
    public override string Name { get { return "tos_corps_change_member_type"; } }
    public override int Id { get { return 458816; } }

    public override void Save(BinaryWriter bw)
    {
        // Write picks its overload by field type: member_id writes 8 bytes and member_type 4.
        // Changing a field's type changes the layout.
        bw.Write(member_id);
        bw.Write(member_type);
        bw.Write(sid);
    }
}
