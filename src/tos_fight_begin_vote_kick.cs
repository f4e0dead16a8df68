using System.IO;

/// <summary>
/// Request fight.begin_vote_kick: the fields in wire order, then sid.
/// </summary>
public class tos_fight_begin_vote_kick : tos_base
{
    public long kicked_player_id;
    public string reason;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "begin_vote_kick"; } }
    public override string Name { get { return "tos_fight_begin_vote_kick"; } }
    public override int Id { get { return 262188; } }

    public override void Save(BinaryWriter bw)
    {
        // kicked_player_id writes 8 bytes before the reason string; sid always comes last.
        bw.Write(kicked_player_id);
        SaveString(bw, reason);
        bw.Write(sid);
    }
}
