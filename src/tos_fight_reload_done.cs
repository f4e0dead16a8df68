using System.IO;

/// <summary>
/// Request fight.reload_done: the fields in wire order, then sid.
/// </summary>
public class tos_fight_reload_done : tos_base
{
    public int weapon_id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "reload_done"; } }
    public override string Name { get { return "tos_fight_reload_done"; } }
    public override int Id { get { return 262361; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(weapon_id);
        bw.Write(sid);
    }
}
