using System.IO;

/// <summary>
/// Server reply fight.vote_kick: the fields in wire order, then from and msgId, then sid.
/// </summary>
public class toc_fight_vote_kick : toc_fight_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "vote_kick"; } }
    public override string Name { get { return "toc_fight_vote_kick"; } }
    public override int Id { get { return 262356; } }

    public override void Load(BinaryReader br)
    {
        from = br.ReadInt32();
        msgId = br.ReadUInt32();
        sid = br.ReadUInt32();
    }
}
