using System.IO;

/// <summary>
/// Request player.mall_record: the fields in wire order, then sid.
/// </summary>
public class tos_player_mall_record : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "mall_record"; } }
    public override string Name { get { return "tos_player_mall_record"; } }
    public override int Id { get { return 131167; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
