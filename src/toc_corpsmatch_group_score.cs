using System.IO;

/// <summary>
/// Server reply corpsmatch.group_score: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_group_score : toc_base
{
    public int score;

    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "group_score"; } }
    public override string Name { get { return "toc_corpsmatch_group_score"; } }
    public override int Id { get { return 524309; } }

    public override void Load(BinaryReader br)
    {
        score = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
