using System.IO;

/// <summary>
/// Server reply fight.can_vote_kick: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_can_vote_kick : toc_fight_base
{
    public bool can_vote;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "can_vote_kick"; } }
    public override string Name { get { return "toc_fight_can_vote_kick"; } }
    public override int Id { get { return 262317; } }

    public override void Load(BinaryReader br)
    {
        can_vote = br.ReadBoolean();
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
