/// <summary>
/// 配置 游戏玩法
/// </summary>
public class ConfigGameRule : ConfigBase<ConfigGameRuleLine> {

	private ConfigGameRule() : base("Type") {}


    /// <summary>
    /// Returns the first row whose GameType equals gameType, in table order, or null.
    /// </summary>
    public ConfigGameRuleLine GetLineByGameRule(string gameType)
    {

        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].GameType == gameType)
            {
                return m_dataArr[i];
            }
        }
        return null;
    }

	/// <summary>
	/// The same linear scan, but it matches on Type, the field named as the key, and returns null
	/// when Type is absent.
	/// </summary>
	public ConfigGameRuleLine GetLineByType(string type)
	{
		for (int i = 0; i < m_dataArr.Length; i++)
		{
			if (m_dataArr[i].Type == type)
			{
				return m_dataArr[i];
			}
		}
		return null;
	}


}
