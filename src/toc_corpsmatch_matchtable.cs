using System.IO;

/// <summary>
/// Server reply corpsmatch.matchtable: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_matchtable : toc_base
{
    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "matchtable"; } }
    public override string Name { get { return "toc_corpsmatch_matchtable"; } }
    public override int Id { get { return 524312; } }

    public override void Load(BinaryReader br)
    {
        sid = br.ReadUInt32();
    }
}
