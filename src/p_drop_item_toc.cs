/// <summary>
/// Plain data holder; pos stays null until assigned and has no fixed length here.
/// </summary>
public class p_drop_item_toc
{
    public int uid;
    public int item_id;
    public float[] pos;
    public float disappear_cd;
}
