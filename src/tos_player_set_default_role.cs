/*
 * Serializes the player.set_default_role request: Save writes role_uid and camp as 4-byte
 * little-endian ints through BinaryWriter, then the inherited sid.
 */
using System.IO;

/// <summary>
/// Request player.set_default_role: the fields in wire order, then sid.
/// </summary>
public class tos_player_set_default_role : tos_base
{
    public int role_uid;
    public int camp;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "set_default_role"; } }
    public override string Name { get { return "tos_player_set_default_role"; } }
    public override int Id { get { return 131384; } }

    public override void Save(BinaryWriter bw)
    {
        // With no field tags, role_uid must come before camp, or the receiver reads each as the
        // other.
        bw.Write(role_uid);
        bw.Write(camp);
        bw.Write(sid);
    }
}
