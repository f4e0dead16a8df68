/// <summary>
/// 游戏掉落配置
/// </summary>
class ConfigGameDrop : ConfigBase<TDGameDrop>
{
	public ConfigGameDrop():base("ID") { }

	/// <summary>
	/// Returns the first row whose GameType and DropId both match, in table order, or null when no
	/// row matches.
	/// </summary>
	public TDGameDrop GetBoxInfoByType(string type, int dropId)
	{
		TDGameDrop line = null;
		for (int i = 0; i < m_dataArr.Length; i++)
		{
			if( m_dataArr[i].GameType == type && m_dataArr[i].DropId == dropId )
			{
				line = m_dataArr[i];
				break;
			}
		}

		return line;
	}
}
