using System.IO;

/// <summary>
/// Server reply corpsmatch.vote: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_vote : toc_base
{
    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "vote"; } }
    public override string Name { get { return "toc_corpsmatch_vote"; } }
    public override int Id { get { return 524318; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
