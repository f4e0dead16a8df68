using System.IO;

/// <summary>
/// Server reply corpsmatch.is_registered: the fields in wire order, then sid.
/// </summary>
public class toc_corpsmatch_is_registered : toc_base
{
    public bool is_registered;

    public override string Typ { get { return "corpsmatch"; } }
    public override string Key { get { return "is_registered"; } }
    public override string Name { get { return "toc_corpsmatch_is_registered"; } }
    public override int Id { get { return 524310; } }

    public override void Load(BinaryReader br)
    {
        is_registered = br.ReadBoolean();
        sid = br.ReadUInt32();
    }
}
