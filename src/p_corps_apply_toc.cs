/// <summary>
/// Holds one applicant entry; the message loaders fill its fields from the stream in the same order
/// they are declared here.
/// </summary>
public class p_corps_apply_toc{
    public long id;
    public string name;
    public int icon;
    public int level;
    public int logout_time;
    public int qualifying_win;
    public int handle;
    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;
    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;
}
