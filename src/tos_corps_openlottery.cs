using System.IO;

/// <summary>
/// Request corps.openlottery: the fields in wire order, then sid.
/// </summary>
public class tos_corps_openlottery : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "openlottery"; } }
    public override string Name { get { return "tos_corps_openlottery"; } }
    public override int Id { get { return 458777; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
