/*
 * Battle panel for the guide. On show it clears the occupy-point UI flag and starts guide 1. It
 * pops the mission and center-tip panels without tweens, and "guide_battle_show" events show or
 * hide a child found by name.
 */
using UnityEngine;

public class PanelGuideBattle : PanelSBattle
{
    public PanelGuideBattle()
    {
        AddPreLoadRes("Font/Normal", EResType.Font);
    }
    protected override void OnShowPopView()
    {
        UIManager.PopPanel<PanelMission>(null, true, null, tween: false);
        UIManager.PopPanel<PanelCenterTip>(null, true, null, tween: false);
    }

    public override void InitEvent()
    {
        base.InitEvent();

        this.AddEventListener<string, bool>("guide_battle_show", ShowGameObject);
    }

    public override void OnShow()
    {
        base.OnShow();
        OccupyPointCrossWallUI.showOccupyPointUI = false;

        GuideManager.StartGuideId(1);
    }

    void ShowGameObject(string goName, bool isShow)
    {
        Transform go = m_tran.Find2(goName);
        if (go != null)
        {
            GameObject _go = go.gameObject;
            _go.TrySetActive(isShow);
        }
    }
}
