using System.IO;

/// <summary>
/// Request player.equip_item: the fields in wire order, then sid.
/// </summary>
public class tos_player_equip_item : tos_base
{
    public int group;
    public int uid;
    public int item_uid;
    public int equip_pos;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "equip_item"; } }
    public override string Name { get { return "tos_player_equip_item"; } }
    public override int Id { get { return 131078; } }

    public override void Save(BinaryWriter bw)
    {
        // Writes 16 bytes, four Int32 in declaration order, then sid. The server reads by
        // position, not by name.
        bw.Write(group);
        bw.Write(uid);
        bw.Write(item_uid);
        bw.Write(equip_pos);
        bw.Write(sid);
    }
}
