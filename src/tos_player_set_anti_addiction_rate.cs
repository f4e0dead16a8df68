using System.IO;

/// <summary>
/// Request player.set_anti_addiction_rate: the fields in wire order, then sid.
/// </summary>
public class tos_player_set_anti_addiction_rate : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_anti_addiction_rate"; } }
    public override string Name { get { return "tos_player_set_anti_addiction_rate"; } }
    public override int Id { get { return 131413; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
