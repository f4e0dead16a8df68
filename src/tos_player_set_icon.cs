using System.IO;

/// <summary>
/// Request player.set_icon: the fields in wire order, then sid.
/// </summary>
public class tos_player_set_icon : tos_base
{
    public int icon;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_icon"; } }
    public override string Name { get { return "tos_player_set_icon"; } }
    public override int Id { get { return 131386; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(icon);
        bw.Write(sid);
    }
}
