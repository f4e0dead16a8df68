using System.IO;

/// <summary>
/// Server reply corpsmatch.stage: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_stage : toc_base
{
    public int stage;
    public int week;

    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "stage"; } }
    public override string Name { get { return "toc_corpsmatch_stage"; } }
    public override int Id { get { return 524316; } }

    public override void Load(BinaryReader br)
    {
        stage = br.ReadInt32();
        week = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
