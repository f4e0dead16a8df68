/*
 * Plays the rank display half a second after opening, reading honor at that moment rather than
 * when the panel was shown. Hiding cancels the pending timer, and Next closes the panel.
 */
using UnityEngine.UI;

/// <summary>
/// Shows the current honor from the role data after a rank upgrade.
/// </summary>
public class PanelRankLevelUpgrade : BasePanel
{
  UnityEngine.UI.Button m_btnNext;
  RankLevelBig m_rankLevel;
  int m_timeId = 0;
 

  public PanelRankLevelUpgrade()
  {
    SetPanelPrefabPath("UI/Main/PanelRankLevelUpgrade");
    AddPreLoadRes("UI/Main/PanelRankLevelUpgrade", EResType.UI);
  }

  public override void Init()
  {
    m_btnNext = m_tran.Find("btnNext").GetComponent<Button>();
    m_rankLevel = m_tran.Find("rankLevel").gameObject.AddComponent<RankLevelBig>();
  }

  public override void InitEvent()
  {
    UGUIClickHandler.Get(m_btnNext).onClick = (go, eventData) =>
    {
      HidePanel();
    };
  }

  public override void OnShow()
  {
    // The id is kept so OnHide can remove the timeout. If the panel closes within 0.5 s, the
    // display never runs.
    m_timeId = TimerManager.SetTimeOut(0.5f, () => { m_rankLevel.Show(PlayerSystem.roleData.honor, true); });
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
