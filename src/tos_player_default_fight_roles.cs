using System.IO;

/// <summary>
/// Request player.default_fight_roles: the fields in wire order, then sid.
/// </summary>
public class tos_player_default_fight_roles : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "default_fight_roles"; } }
    public override string Name { get { return "tos_player_default_fight_roles"; } }
    public override int Id { get { return 131115; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
