/*
 * Hosts the three watch views (battle, friend and own recordings) behind a tab group and shows one
 * of them at a time. The tab toggles are static so the child views can check which tab is active
 * before redrawing after network or model updates. Clicks on a toggle route by object name into
 * tabClick, and showing the panel opens the friend tab.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelPlayBack : BasePanel
{
  public PanelBattleWatch m_panelBattleWatch;
  public PanelFriendWatch m_panelFriendWatch;
  public PanelMineWatch m_panelMineWatch;

  ToggleGroup m_tg;
  /// <summary>
  /// PanelBattleWatch and PanelFriendWatch read these to decide whether an update should redraw.
  /// They are reassigned each time a PanelPlayBack instance runs Init.
  /// </summary>
  public static Toggle m_battleTab;
  public static Toggle m_friendTab;
  public static Toggle m_MineTab;

  public PanelPlayBack()
  {
    SetPanelPrefabPath("UI/Main/PanelPlayBack");
    AddPreLoadRes("UI/Main/PanelPlayBack", EResType.UI);

    AddPreLoadPanel<PanelBattleWatch>();
    AddPreLoadPanel<PanelFriendWatch>();
    AddPreLoadPanel<PanelMineWatch>();
  }

  public override void Init()
  {
    m_panelBattleWatch = AddView<PanelBattleWatch>();
    m_panelFriendWatch = AddView<PanelFriendWatch>();
    m_panelMineWatch = AddView<PanelMineWatch>();

    m_tg = m_tran.Find("WatchTabGroup/content").GetComponent<ToggleGroup>();

    m_battleTab = m_tran.Find("WatchTabGroup/content/tabBattle").GetComponent<Toggle>();
    m_friendTab = m_tran.Find("WatchTabGroup/content/tabFriend").GetComponent<Toggle>();
    m_MineTab = m_tran.Find("WatchTabGroup/content/tabMine").GetComponent<Toggle>();
  }

  public override void InitEvent()
  {
    UGUIClickHandler.Get(m_battleTab.gameObject).onClick = OnClickToggle;
    UGUIClickHandler.Get(m_friendTab.gameObject).onClick = OnClickToggle;
    UGUIClickHandler.Get(m_MineTab.gameObject).onClick = OnClickToggle;

    // The close button hides this whole panel, not just the current view.
    UGUIClickHandler.Get(m_tran.Find("close")).onClick = (g, e) => { HidePanel(); };
  }

  public override void OnShow()
  {
    // Opening always starts on the friend tab, regardless of which tab was active when the panel
    // was last hidden.
    tabClick("tabFriend");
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

  void OnClickToggle(GameObject target, PointerEventData eventData)
  {
    tabClick(target.name);
  }

  /// <summary>
  /// Name must match the toggle object names; any other name changes nothing. Toggles are reset and
  /// then set in code so the visual state follows the view even when clicked through UGUIClickHandler.
  /// </summary>
  public void tabClick(string name)
  {
    if(name == "tabBattle")
    {
      HideAllPanel();
      ShowView(m_panelBattleWatch);

      m_tg.SetAllTogglesOff();
      m_battleTab.isOn = true;

    }
    else if(name == "tabFriend")
    {
      HideAllPanel();
      ShowView(m_panelFriendWatch);

      m_tg.SetAllTogglesOff();
      m_friendTab.isOn = true;

    }
    else if(name == "tabMine")
    {
      HideAllPanel();
      ShowView(m_panelMineWatch);

      m_tg.SetAllTogglesOff();
      m_MineTab.isOn = true;
    }
  }

  /// <summary>
  /// Every child is hidden before one is shown, so switching tabs never leaves two views visible.
  /// </summary>
  private void HideAllPanel()
  {
    m_panelBattleWatch.HidePanel();
    m_panelFriendWatch.HidePanel();
    m_panelMineWatch.HidePanel();
  }
}
