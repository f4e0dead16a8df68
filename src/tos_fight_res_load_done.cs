using System.IO;

/// <summary>
/// Request fight.res_load_done: the fields in wire order, then sid.
/// </summary>
public class tos_fight_res_load_done : tos_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "res_load_done"; } }
    public override string Name { get { return "tos_fight_res_load_done"; } }
    public override int Id { get { return 262362; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
