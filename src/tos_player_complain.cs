/*
 * Builds the player complain request, whose Save writes complain_type, then content through
 * SaveString, then sid, in a fixed order.
 */
using System.IO;

/// <summary>
/// Request player.complain: the fields in wire order, then sid.
/// </summary>
public class tos_player_complain : tos_base
{
    public int complain_type;
    public string content;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "complain"; } }
    public override string Name { get { return "tos_player_complain"; } }
    public override int Id { get { return 131403; } }

    public override void Save(BinaryWriter bw)
    {
        // BinaryWriter writes this int as four little-endian bytes.
        bw.Write(complain_type);
        SaveString(bw, content);
        bw.Write(sid);
    }
}
