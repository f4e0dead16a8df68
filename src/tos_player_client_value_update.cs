using System.IO;

/// <summary>
/// Request player.client_value_update: the fields in wire order, then sid.
/// </summary>
public class tos_player_client_value_update : tos_base
{
    public CDict dict;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "client_value_update"; } }
    public override string Name { get { return "tos_player_client_value_update"; } }
    public override int Id { get { return 131401; } }

    public override void Save(BinaryWriter bw)
    {
        SaveString(bw, CJsonHelper.Save(dict));
        bw.Write(sid);
    }
}
