using System.IO;

/// <summary>
/// Request fight.spectate: the fields in wire order, then sid.
/// </summary>
public class tos_fight_spectate : tos_base
{
    public long player_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "spectate"; } }
    public override string Name { get { return "tos_fight_spectate"; } }
    public override int Id { get { return 262363; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(player_id);
        bw.Write(sid);
    }
}
