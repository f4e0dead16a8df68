using System.IO;

/// <summary>
/// Request fight.reload: the fields in wire order, then sid.
/// </summary>
public class tos_fight_reload : tos_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "reload"; } }
    public override string Name { get { return "tos_fight_reload"; } }
    public override int Id { get { return 262336; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
