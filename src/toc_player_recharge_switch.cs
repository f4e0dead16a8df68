/*
 * Decodes the server's recharge_switch reply: a one-byte boolean, then a length-prefixed string,
 * then sid, in that exact order.
 */
using System.IO;

/// <summary>
/// Server reply player.recharge_switch: the fields in wire order, then sid.
/// </summary>
public class toc_player_recharge_switch : toc_base
{
    public bool is_open;
    public string callback_info;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "recharge_switch"; } }
    public override string Name { get { return "toc_player_recharge_switch"; } }
    public override int Id { get { return 131377; } }

    /// <summary>
    /// Reordering these reads would shift every later field, so sid would come from the wrong
    /// bytes.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        is_open = br.ReadBoolean();
        // Uses the UInt16 byte count and UTF-8 layout that tos_base.SaveString writes.
        callback_info = LoadString(br);
        sid = br.ReadUInt32();
    }
}
