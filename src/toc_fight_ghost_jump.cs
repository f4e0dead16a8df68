using System.IO;

/// <summary>
/// Server reply fight.ghost_jump: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_ghost_jump : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "ghost_jump"; } }
    public override string Name { get { return "toc_fight_ghost_jump"; } }
    public override int Id { get { return 262328; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
