/*
 * Finds in-game shop rows and shop IDs by game mode, type, sort and param. Both lookups store
 * their results in static dictionaries shared by every instance, and nothing here clears them.
 * Once a key is filled, later calls return that stored answer without scanning the rows again.
 */
using System.Collections.Generic;
/// <summary>
/// 游戏内商城配置
/// </summary>
class ConfigGameShop : ConfigBase<ConfigGameShopLine>
{
    static Dictionary<string, List<ConfigGameShopLine>> s_CacheShopData = new Dictionary<string, List<ConfigGameShopLine>>();
    static Dictionary<string, Dictionary<int, int>> s_CacheBuffData = new Dictionary<string, Dictionary<int, int>>();
    public ConfigGameShop() : base("ShopId") { }

    /// <summary>
    /// 根据游戏模式和类型和参数获取商城ID
    /// </summary>
    /// <returns>The shop identifier.</returns>
    /// <param name="game">Game.</param>
    /// <param name="type">Type.</param>
    /// <param name="param">Param.</param>
    public int GetShopIdByParam(string game, int type, int param)
    {
        Dictionary<int, int> Id2Shop;
        string key = game + type;
        // The cache key joins game and type with no separator, e.g. "Arena" and 12 give "Arena12".
        // The param map for that key is built once, the first time it is asked for.
        if (!s_CacheBuffData.TryGetValue(key, out Id2Shop))
        {
            Id2Shop = new Dictionary<int, int>();

            for (int i = 0; i < m_dataArr.Length; i++)
            {
                if (m_dataArr[i].GameType == game && m_dataArr[i].Type == type)
                {
                    // Dictionary.Add throws if two matching rows share the same Param.
                    Id2Shop.Add(m_dataArr[i].Param, m_dataArr[i].ShopId);
                }
            }

            s_CacheBuffData.Add(key, Id2Shop);
        }

        int shopID;
        if (Id2Shop.TryGetValue(param, out shopID))
        {
            return shopID;
        }
        // -1 means no row has this game, type and param.
        return -1;
    }

    /// <summary>
    /// 根据游戏模式和类型获取商城ID
    /// </summary>
    /// <returns>The shop identifier.</returns>
    /// <param name="game">Game.</param>
    /// <param name="type">Type.</param>
	public int GetShopIdByType(string game, int type)
	{
		// Reads the cached list for game and type across all sorts, then returns the ShopId of its
		// first row, or -1 when the list is empty.
		List<ConfigGameShopLine> datas = GetDataList (game, type);
		if (datas != null && datas.Count == 0)
			return -1;
		else
			return datas [0].ShopId;
	}

    /// <summary>
    /// 获取所有商城数据
    /// </summary>
    /// <returns>商城数据列表.</returns>
    /// <param name="game">Game.</param>
    /// <param name="type">Type.</param>
    /// <param name="sort">排序.</param>
	public List<ConfigGameShopLine> GetDataList(string game,int type = 0,int sort = 0)
    {
        // A type or sort of 0 means no filter on that field, e.g. ("Arena", 0, 0) returns every
        // row for that game. The cached list itself is returned, so a caller that changes it also
        // changes later results.
        string key = game + "_" + type + "_" + sort;
        List<ConfigGameShopLine> TempLine;
        if (s_CacheShopData.TryGetValue(key, out TempLine))
        {
            return TempLine;
        }

        TempLine = new List<ConfigGameShopLine>();
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].GameType == game)
            {
                if ((type == 0 || m_dataArr[i].Type == type))
                {
                    if ((sort == 0 || m_dataArr[i].Sort == sort))
                    {
                        TempLine.Add(m_dataArr[i]);
                    }
                }
            }
        }
        s_CacheShopData.Add(key, TempLine);
        return TempLine;
    }
}
