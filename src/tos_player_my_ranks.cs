using System.IO;

/// <summary>
/// Request player.my_ranks: the fields in wire order, then sid.
/// </summary>
public class tos_player_my_ranks : tos_base
{
    public string name;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "my_ranks"; } }
    public override string Name { get { return "tos_player_my_ranks"; } }
    public override int Id { get { return 131411; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, name);
        bw.Write(sid);
    }
}
