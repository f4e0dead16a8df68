using System.IO;

/// <summary>
/// Request player.sign_in: the fields in wire order, then sid.
/// </summary>
public class tos_player_sign_in : tos_base
{
    public int type;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "sign_in"; } }
    public override string Name { get { return "tos_player_sign_in"; } }
    public override int Id { get { return 131415; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(type);
        bw.Write(sid);
    }
}
