using System.IO;

/// <summary>
/// Request player.anti_addiction: the fields in wire order, then sid.
/// </summary>
public class tos_player_anti_addiction : tos_base
{
    public string player_name;
    public string id;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "anti_addiction"; } }
    public override string Name { get { return "tos_player_anti_addiction"; } }
    public override int Id { get { return 131341; } }

    public override void Save(BinaryWriter bw)
    {
        // Both strings go through SaveString in this order, then sid. Swapping them swaps the
        // values the server sees.
        SaveString(bw, player_name);
        SaveString(bw, id);
        bw.Write(sid);
    }
}
