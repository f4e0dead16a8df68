using System.IO;

/// <summary>
/// Request fight.vote_kick: the fields in wire order, then sid.
/// </summary>
public class tos_fight_vote_kick : tos_base
{
    public int pro_or_con;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "vote_kick"; } }
    public override string Name { get { return "tos_fight_vote_kick"; } }
    public override int Id { get { return 262356; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(pro_or_con);
        bw.Write(sid);
    }
}
