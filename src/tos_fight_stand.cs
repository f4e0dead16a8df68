using System.IO;

/// <summary>
/// Request fight.stand: the fields in wire order, then sid.
/// </summary>
public class tos_fight_stand : tos_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "stand"; } }
    public override string Name { get { return "tos_fight_stand"; } }
    public override int Id { get { return 262340; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
