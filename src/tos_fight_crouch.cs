using System.IO;

/// <summary>
/// Request fight.crouch: the fields in wire order, then sid.
/// </summary>
public class tos_fight_crouch : tos_base
{
    public override string Typ { get { return "fight"; } }
    public override string Key { get { return "crouch"; } }
    public override string Name { get { return "tos_fight_crouch"; } }
    public override int Id { get { return 262319; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
