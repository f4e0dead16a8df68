using System.IO;

/// <summary>
/// Request corps.kick_member: the fields in wire order, then sid.
/// </summary>
public class tos_corps_kick_member : tos_base
{
    public long member_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "kick_member"; } }
    public override string Name { get { return "tos_corps_kick_member"; } }
    public override int Id { get { return 458823; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(member_id);
        bw.Write(sid);
    }
}
