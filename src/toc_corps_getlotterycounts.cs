using System.IO;

/// <summary>
/// Server reply corps.getlotterycounts: the fields in wire order, then sid.
/// </summary>
public class toc_corps_getlotterycounts : toc_base
{
    public int cur_counts;
    public int total_counts;
    public int last_star;
    public int next_flush_timestamp;

    public override string Typ { get { return "corps"; } }
    public override string Key { get { return "getlotterycounts"; } }
    public override string Name { get { return "toc_corps_getlotterycounts"; } }
    public override int Id { get { return 458822; } }

    /// <summary>
    /// Reads 20 bytes: four Int32, then the UInt32 sid. A changed read order or width shifts every
    /// later value.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        cur_counts = br.ReadInt32();
        total_counts = br.ReadInt32();
        last_star = br.ReadInt32();
        next_flush_timestamp = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
