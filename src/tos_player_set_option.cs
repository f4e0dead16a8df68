using System.IO;

/// <summary>
/// Request player.set_option: the fields in wire order, then sid.
/// </summary>
public class tos_player_set_option : tos_base
{
    public string option_type;
    public int option_val;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_option"; } }
    public override string Name { get { return "tos_player_set_option"; } }
    public override int Id { get { return 131414; } }

    public override void Save(BinaryWriter bw)
    {
        // option_type goes through SaveString before the 4-byte option_val, then sid.
        SaveString(bw, option_type);
        bw.Write(option_val);
        bw.Write(sid);
    }
}
