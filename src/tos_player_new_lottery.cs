/*
 * Serializes the player.new_lottery request: Save writes lottery_type and time as 4-byte
 * little-endian ints through BinaryWriter, then the inherited sid.
 */
using System.IO;

/// <summary>
/// Request player.new_lottery: the fields in wire order, then sid.
/// </summary>
public class tos_player_new_lottery : tos_base
{
    public int lottery_type;
    public int time;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "new_lottery"; } }
    public override string Name { get { return "tos_player_new_lottery"; } }
    public override int Id { get { return 131143; } }

    public override void Save(BinaryWriter bw)
    {
        // Nothing tags these values on the wire, so swapping two writes changes what the reader
        // decodes.
        bw.Write(lottery_type);
        bw.Write(time);
        bw.Write(sid);
    }
}
