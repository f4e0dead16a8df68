using System.IO;

/// <summary>
/// Server reply corpsmatch.last_result: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_last_result : toc_base
{
    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "last_result"; } }
    public override string Name { get { return "toc_corpsmatch_last_result"; } }
    public override int Id { get { return 524311; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
