using System.IO;

/// <summary>
/// Request corps.set_leader: the fields in wire order, then sid.
/// </summary>
public class tos_corps_set_leader : tos_base
{
    public long leader_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "set_leader"; } }
    public override string Name { get { return "tos_corps_set_leader"; } }
    public override int Id { get { return 458829; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(leader_id);
        bw.Write(sid);
    }
}
