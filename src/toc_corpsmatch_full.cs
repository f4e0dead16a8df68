using System.IO;

/// <summary>
/// Server reply corpsmatch.full: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_full : toc_base
{
    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "full"; } }
    public override string Name { get { return "toc_corpsmatch_full"; } }
    public override int Id { get { return 524308; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
