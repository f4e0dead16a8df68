using System.IO;

/// <summary>
/// Server reply corpsmatch.register_num: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_register_num : toc_base
{
    public int num;

    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "register_num"; } }
    public override string Name { get { return "toc_corpsmatch_register_num"; } }
    public override int Id { get { return 524313; } }

    public override void Load(BinaryReader br)
    {
        num = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
