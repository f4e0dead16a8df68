using System.IO;

/// <summary>
/// Request player.set_chenghao: the fields in wire order, then sid.
/// </summary>
public class tos_player_set_chenghao : tos_base
{
    public int chenghao;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_chenghao"; } }
    public override string Name { get { return "tos_player_set_chenghao"; } }
    public override int Id { get { return 131383; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(chenghao);
        bw.Write(sid);
    }
}
