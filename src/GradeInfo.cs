/// <summary>
/// One grade (crown) icon of a corps level: 1 small, 2 middle, 3 big.
/// </summary>
public class GradeInfo
{
    public int icon;
}
