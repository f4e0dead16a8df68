/*
 * Renders one score-title row of a season reward list. Awake caches the row's widgets. OnSetData
 * fills them from a TDScoreTitle, then looks up that title's season reward line and gives its item
 * list to a nested grid of ItemReward cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRankReward : ItemRender
{
    Image m_icon;
    RankLevel m_rankings;
    Text m_desc;
    DataGrid m_rewardGrid;

    public override void Awake()
    {
        m_icon = m_tran.Find("icon").GetComponent<Image>();
        m_rankings = m_tran.Find("rankLevel").gameObject.AddComponent<RankLevel>();
        m_desc = m_tran.Find("title").GetComponent<Text>();
        m_rewardGrid = m_tran.Find("rewardGrid/content").gameObject.AddComponent<DataGrid>();
        m_rewardGrid.SetItemRender(m_tran.Find("rewardGrid/content/itemReward").gameObject, typeof(ItemReward));
    }

    protected override void OnSetData(object data)
    {
        TDScoreTitle _data = data as TDScoreTitle;
        m_icon.SetSprite(ResourceManager.LoadSprite("Common2",_data.IconKey));
        m_rankings.Show(_data.ScoreLower,true);
        m_desc.text = _data.Name;

		// SeasonReward is a key into the reward config; the line it selects supplies the items
		// listed under this title.
		ConfigRewardLine config = ConfigManager.GetConfig<ConfigReward>().GetLine(_data.SeasonReward);
        m_rewardGrid.Data = config.ItemList;
    }
}
