/// <summary>
/// Plain fields for one rune entry: icon, des1, des2, addDegree1/2, count, pageId, selectIndex and
/// ids.
/// </summary>
public class RuneInfo
{
    public string icon;
    public string des1;
    public string des2;
    public int addDegree1;
    public int addDegree2;
    public int count;
    public int pageId;
    public int selectIndex;
    public int runeId;
    public int runeItemId;
}
