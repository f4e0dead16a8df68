using System.IO;

/// <summary>
/// Server reply corps.set_leader: the fields in wire order, then sid.
/// </summary>
public class toc_corps_set_leader : toc_base
{
    public long leader_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "set_leader"; } }
    public override string Name { get { return "toc_corps_set_leader"; } }
    public override int Id { get { return 458829; } }

    public override void Load(BinaryReader br)
    {
        leader_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
