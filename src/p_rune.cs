/// <summary>
/// Plain data: a rune as idx and uid, and a named page listing runes.
/// </summary>
public class p_rune
{
    public int idx;
    public int uid;
}

public class p_rune_page
{
    public int page_id;
    public string name;
    public p_rune[] rune_list;
}
