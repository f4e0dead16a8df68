/// <summary>
/// Plain fields for one scene item; take_time alone is double.
/// </summary>
class p_scene_item_toc
{
    public int uid;
    public int owner;
    public int vision;
    public float[] pos;
    public int item_id;
    public int cd;
    public int take_actor;
    public double take_time;
}
