/// <summary>
/// 符文推荐
/// </summary>
public class ConfigRuneRecommendLine
{
    /// <summary>
    /// 符文id
    /// </summary>
    public int ID;

    /// <summary>
    /// 1：新手推荐  2：角色战力高推荐
    /// </summary>
    public string[] RuneRecommend;

}


/// <summary>
/// Rows are keyed by the rune id; RuneRecommend lists the recommendation categories.
/// </summary>
public class ConfigRuneRecommend : ConfigBase<ConfigRuneRecommendLine>
{
    private ConfigRuneRecommend() : base("ID") { }
}
