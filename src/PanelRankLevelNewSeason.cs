/*
 * Shows the new season's starting rank, taken as an int from the first panel parameter, and closes
 * on the Next button. PanelRankLevelLastSeason opens it with the honor from the reset message.
 */
using UnityEngine.UI;

public class PanelRankLevelNewSeason : BasePanel
{
  UnityEngine.UI.Button m_btnNext;
  RankLevelBig m_rankLevel;

  public PanelRankLevelNewSeason()
  {
    SetPanelPrefabPath("UI/Main/PanelRankLevelNewSeason");
    AddPreLoadRes("UI/Main/PanelRankLevelNewSeason", EResType.UI);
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
    if (!HasParams(1))
      return;

    // The parameter is unboxed with a cast, so it must be a boxed int. Unlike the other rank
    // panels, no delay is used here.
    m_rankLevel.Show((int)m_params[0], true);
  }

  public override void OnHide()
  {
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
