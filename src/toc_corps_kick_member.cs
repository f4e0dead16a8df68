using System.IO;

/// <summary>
/// Server reply corps.kick_member: the fields in wire order, then sid.
/// </summary>
public class toc_corps_kick_member : toc_base
{
    public long member_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "kick_member"; } }
    public override string Name { get { return "toc_corps_kick_member"; } }
    public override int Id { get { return 458823; } }

    public override void Load(BinaryReader br)
    {
        member_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
