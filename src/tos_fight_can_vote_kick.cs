using System.IO;

/// <summary>
/// Request fight.can_vote_kick: the fields in wire order, then sid.
/// </summary>
public class tos_fight_can_vote_kick : tos_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "can_vote_kick"; } }
    public override string Name { get { return "tos_fight_can_vote_kick"; } }
    public override int Id { get { return 262317; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
