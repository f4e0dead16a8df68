/// <summary>
/// Holds one corps log entry, three strings and six integers, which the loaders read from the
/// stream in exactly this declared order.
/// </summary>
public class p_corps_log_toc{
    [global::졶.NORVINOSerialize(0, false)]
    public int icon;
    public string log_type;
    public string opr_name;
    public int opr_type;
    public string mbr_name;
    public int log_time;
    public int param;
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;
    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;
}
