using System.IO;

/// <summary>
/// Request player.signin_data: the fields in wire order, then sid.
/// </summary>
public class tos_player_signin_data : tos_base
{
    public override string Typ { get { return "player"; } }
    public override string Key { get { return "signin_data"; } }
    public override string Name { get { return "tos_player_signin_data"; } }
    public override int Id { get { return 131416; } }

    public override void Save(BinaryWriter bw)
    {
        bw.Write(sid);
    }
}
