using System.IO;

/// <summary>
/// Request player.agree_fan: the fields in wire order, then sid.
/// </summary>
public class tos_player_agree_fan : tos_base
{
    public long fan_id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "agree_fan"; } }
    public override string Name { get { return "tos_player_agree_fan"; } }
    public override int Id { get { return 131340; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(fan_id);
        bw.Write(sid);
    }
}
