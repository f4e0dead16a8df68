using System.IO;

/// <summary>
/// Server reply corpsmatch.timeline: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_timeline : toc_base
{
    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "timeline"; } }
    public override string Name { get { return "toc_corpsmatch_timeline"; } }
    public override int Id { get { return 524317; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
