using System.IO;

/// <summary>
/// Server reply player.recharge_welfare_list: the fields in wire order, then sid.
/// </summary>
public class toc_player_recharge_welfare_list : toc_base
{
    public int stage;
    public int event_id;
    public int utc_time;
    public int elapse_days;
    public int recharge_money;
    public int[] welfares;
    public int[] received_welfares;

    public override string Typ { get { return "player"; } }
    public override string Key { get { return "recharge_welfare_list"; } }
    public override string Name { get { return "toc_player_recharge_welfare_list"; } }
    public override int Id { get { return 131378; } }

    public override void Load(BinaryReader br)
    {
        // Five Int32 come first. Each list then has a UInt16 count and that many Int32, so n
        // entries take 2 + 4n bytes.
        stage = br.ReadInt32();
        event_id = br.ReadInt32();
        utc_time = br.ReadInt32();
        elapse_days = br.ReadInt32();
        recharge_money = br.ReadInt32();
        {
            int n1 = br.ReadUInt16();
            int[] ary1 = new int[n1];
            for (int i1 = 0; i1 < n1; i1++)
            {
                ary1[i1] = br.ReadInt32();
            }
            welfares = ary1;
        }
        {
            // Same layout as welfares; an empty list reads as a zero-length array, not null.
            int n1 = br.ReadUInt16();
            int[] ary1 = new int[n1];
            for (int i1 = 0; i1 < n1; i1++)
            {
                ary1[i1] = br.ReadInt32();
            }
            received_welfares = ary1;
        }
        sid = br.ReadUInt32();
    }
}
