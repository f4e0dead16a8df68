using System.IO;

/// <summary>
/// Server reply corps.agree_apply: the fields in wire order, then sid.
/// </summary>
public class toc_corps_agree_apply : toc_base
{
    public long apply_id;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "agree_apply"; } }
    public override string Name { get { return "toc_corps_agree_apply"; } }
    public override int Id { get { return 458811; } }

    public override void Load(BinaryReader br)
    {
        apply_id = br.ReadInt64();
        sid = br.ReadUInt32();
    }
}
