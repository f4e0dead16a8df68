using System.IO;

/// <summary>
/// Request player.rename: the fields in wire order, then sid.
/// </summary>
public class tos_player_rename : tos_base
{
    public string name;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "rename"; } }
    public override string Name { get { return "tos_player_rename"; } }
    public override int Id { get { return 131380; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, name);
        bw.Write(sid);
    }
}
