using System.IO;

/// <summary>
/// Request fight.select_zombie: the fields in wire order, then sid.
/// </summary>
public class tos_fight_select_zombie : tos_base
{
    public int index;

    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "select_zombie"; } }
    public override string Name { get { return "tos_fight_select_zombie"; } }
    public override int Id { get { return 262226; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(index);
        bw.Write(sid);
    }
}
