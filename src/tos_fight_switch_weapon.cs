using System.IO;

/// <summary>
/// Request fight.switch_weapon: the fields in wire order, then sid.
/// </summary>
public class tos_fight_switch_weapon : tos_base
{
    public int id;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "switch_weapon"; } }
    public override string Name { get { return "tos_fight_switch_weapon"; } }
    public override int Id { get { return 262155; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(sid);
    }
}
