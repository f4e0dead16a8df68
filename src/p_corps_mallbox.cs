/// <summary>
/// Plain data holder; fields keep their defaults, 0, false or null, until assigned.
/// </summary>
public class p_corps_mallbox
{
    public int box_id;
    public int mall_id;
    public int item_count;
    public bool can_use;
    public int highest_bidder_id;
    public string highest_bidder_name;
    public int highest_bid;
}
