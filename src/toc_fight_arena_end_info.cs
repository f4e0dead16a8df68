using System.IO;

/// <summary>
/// Server reply fight.arena_end_info: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_arena_end_info : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "arena_end_info"; } }
    public override string Name { get { return "toc_fight_arena_end_info"; } }
    public override int Id { get { return 262313; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
