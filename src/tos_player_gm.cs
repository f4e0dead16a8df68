using System.IO;

/// <summary>
/// Request player.gm: the fields in wire order, then sid.
/// </summary>
public class tos_player_gm : tos_base
{
    public string name;
    public string cmd;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "gm"; } }
    public override string Name { get { return "tos_player_gm"; } }
    public override int Id { get { return 131409; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, name);
        SaveString(bw, cmd);
        bw.Write(sid);
    }
}
