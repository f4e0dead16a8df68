using System.IO;

/// <summary>
/// Request corps.uselottery: the fields in wire order, then sid.
/// </summary>
public class tos_corps_uselottery : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "uselottery"; } }
    public override string Name { get { return "tos_corps_uselottery"; } }
    public override int Id { get { return 458832; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
