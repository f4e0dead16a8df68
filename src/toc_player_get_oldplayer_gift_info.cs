using System.IO;

/// <summary>
/// Server reply player.get_oldplayer_gift_info: the fields in wire order, then sid.
/// </summary>
public class toc_player_get_oldplayer_gift_info : toc_base
{
    public int invite_gift_cnt;
    public int pop_gift_cnt;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "get_oldplayer_gift_info"; } }
    public override string Name { get { return "toc_player_get_oldplayer_gift_info"; } }
    public override int Id { get { return 131367; } }

    /// <summary>
    /// Reads 12 bytes: two Int32, then the UInt32 sid, in the sender's order.
    /// </summary>
    public override void Load(BinaryReader br)
    {
        invite_gift_cnt = br.ReadInt32();
        pop_gift_cnt = br.ReadInt32();
        sid = br.ReadUInt32();
    }
}
