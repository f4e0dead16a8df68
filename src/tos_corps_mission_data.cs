using System.IO;

/// <summary>
/// Request corps.mission_data: the fields in wire order, then sid.
/// </summary>
public class tos_corps_mission_data : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "mission_data"; } }
    public override string Name { get { return "tos_corps_mission_data"; } }
    public override int Id { get { return 458784; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
