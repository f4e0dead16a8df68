/*
 * Builds a small social panel with close, achievements and leaderboard buttons. Init must run
 * first to find the three buttons under m_tran, which InitEvent then wires: close hides the panel,
 * and the other two call into the current SDK. The lifecycle overrides are left empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class PanelGoogle : BasePanel
{
    GameObject m_closeBtn;

    GameObject m_achieve;
    GameObject m_rank;

    public PanelGoogle()
    {
        SetPanelPrefabPath("UI/Socity/PanelGoogle");

        AddPreLoadRes("UI/Socity/PanelGoogle", EResType.UI);
    }

    public override void Init()
    {
        // The paths are relative to m_tran, so they must match the hierarchy of the prefab under
        // UI/Socity/PanelGoogle.
        m_closeBtn = m_tran.Find("background/btnClose").gameObject;
        m_achieve = m_tran.Find("background/btnAchieve").gameObject;
        m_rank = m_tran.Find("background/btnRank").gameObject;
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_closeBtn).onPointerClick += (go, eventData) =>
        {
            HidePanel();
        };
        // Both SDK buttons view SdkManager.CurrentSdk as AndroidSdkBase and open its achievements
        // or leaderboards screen.
        UGUIClickHandler.Get(m_achieve).onPointerClick += (go, eventData) =>
        {
            (SdkManager.CurrentSdk as AndroidSdkBase).showAchievements();
        };
        UGUIClickHandler.Get(m_rank).onPointerClick += (go, eventData) =>
        {
            (SdkManager.CurrentSdk as AndroidSdkBase).showLeaderboards();
        };
    }

    public override void OnShow()
    {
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
