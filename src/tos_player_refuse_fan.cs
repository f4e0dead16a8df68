using System.IO;

/// <summary>
/// Request player.refuse_fan: the fields in wire order, then sid.
/// </summary>
public class tos_player_refuse_fan : tos_base
{
    public long fan_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "refuse_fan"; } }
    public override string Name { get { return "tos_player_refuse_fan"; } }
    public override int Id { get { return 131379; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(fan_id);
        bw.Write(sid);
    }
}
