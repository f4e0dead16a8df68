/// <summary>
/// 成就的模块数据
/// </summary>
public class AchieveModuleData
{
    /// <summary>
    /// Raised on finished updates and lowered on rewarded updates by UpdateAchievement.
    /// </summary>
    public int un_get_num;      // 未领取的奖励总数
}

/// <summary>
/// 成就的团体称号
/// </summary>
public class AchiveTeamTitle
{
    public int moduleId;            // 所在模块
    public int teamId;              // 团体id
    public string name;             // 称号名称
    public int badge;               // 此称号对应的成就徽章类型
    /// <summary>
    /// Grows by each rewarded achievement's points in UpdateAchievement.
    /// </summary>
    public int gettedPoint;         // 称号成就点数
    public int sumPoint;            // 称号成就总点数
    public int un_get_num;          // 未领取的奖励总数
}

/// <summary>
/// One displayed achievement row, built in UpdateAchievement from config plus the cached server
/// state.
/// </summary>
public class AchivementData
{
    public int id;
    public string name;
    public Achieve_Type achieveType;
    public string desc;
    /// <summary>
    /// Server progress value; count holds the config target.
    /// </summary>
    public int finishedCount;
    public int count;
    public int gp;
    public int achieveTitle;
    public int achieveIcon;
    public int preAchieveId;
    public Achieve_Stat stat;
    public int badge;
}

public class AchieveBadge
{
    public string badge;
}
