/*
 * Shows the rank held at the end of the previous season and any item rewards, taken from a
 * toc_player_reset_honor passed as the first panel parameter. The rank animation starts half a
 * second after showing, through a timer that is cancelled on hide. The Next button closes this
 * panel and opens PanelRankLevelNewSeason with the new honor value.
 */
using UnityEngine.UI;

public class PanelRankLevelLastSeason : BasePanel
{
  UnityEngine.UI.Button m_btnNext;
  RankLevelBig m_rankLevel;
  toc_player_reset_honor m_vo;
  DataGrid m_dataGridReward;
  UnityEngine.GameObject m_goReward;
  int m_timeId = 0;

  public PanelRankLevelLastSeason()
  {
    SetPanelPrefabPath("UI/Main/PanelRankLevelLastSeason");
    AddPreLoadRes("UI/Main/PanelRankLevelLastSeason", EResType.UI);
  }

  public override void Init()
  {
    m_btnNext = m_tran.Find("btnNext").GetComponent<Button>();
    m_rankLevel = m_tran.Find("rankLevel").gameObject.AddComponent<RankLevelBig>();
    m_goReward = m_tran.Find("reward").gameObject;
    m_dataGridReward = m_tran.Find("reward/content").gameObject.AddComponent<DataGrid>();
    m_dataGridReward.useClickEvent = false;
    m_dataGridReward.autoSelectFirst = false;
    m_dataGridReward.SetItemRender(m_tran.Find("reward/content/item"), typeof(ItemRenderItem));
  }

  public override void InitEvent()
  {
    UGUIClickHandler.Get(m_btnNext).onClick = (go, eventData) =>
    {
      HidePanel();
      // Passes the new-season honor, which PanelRankLevelNewSeason reads as its first parameter.
      UIManager.PopPanel<PanelRankLevelNewSeason>(new object[] { m_vo.honor });
    };
  }

  public override void OnShow()
  {
    // Without a parameter, the panel keeps whatever it showed before and starts no timer.
    if (!HasParams(1))
      return;
    m_vo = m_params[0] as toc_player_reset_honor;
    m_timeId = TimerManager.SetTimeOut(0.5f, () => { m_rankLevel.Show(m_vo.last_honor, true); });

    // The reward section is hidden when the response carries no items.
    if (m_vo.item_reward.Length > 0)
    {
      ExtendFuncHelper.TrySetActive(m_goReward, true);
      m_dataGridReward.Data = m_vo.item_reward;
    }
    else
    {
      ExtendFuncHelper.TrySetActive(m_goReward, false);
    }
  }

  public override void OnHide()
  {
    TimerManager.RemoveTimeOut(m_timeId);
  }

  public override void OnBack()
  {
  }

  public override void OnDestroy()
  {
  }

  public override void Update()
  {
  }
}
