using System.IO;

/// <summary>
/// Request player.set_hero_sex: the fields in wire order, then sid.
/// </summary>
public class tos_player_set_hero_sex : tos_base
{
    public int sex;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_hero_sex"; } }
    public override string Name { get { return "tos_player_set_hero_sex"; } }
    public override int Id { get { return 131385; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sex);
        bw.Write(sid);
    }
}
