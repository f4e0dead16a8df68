using System.IO;

/// <summary>
/// Request corps.getlotterycounts: the fields in wire order, then sid.
/// </summary>
public class tos_corps_getlotterycounts : tos_base
{
    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "getlotterycounts"; } }
    public override string Name { get { return "tos_corps_getlotterycounts"; } }
    public override int Id { get { return 458822; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
