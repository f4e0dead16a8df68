/*
 * Shows a ready banner before a battle begins, then a start banner once FightManager reports that
 * the fight can start, and hides itself after a timeout.
 */
using UnityEngine;
using 졶;

public class PanelBattleReady : BasePanel
{
    private GameObject m_ready;

    private GameObject m_start;

    /// <summary>
    /// Keeps the start sequence to a single run, since nothing in this class sets it back to true.
    /// </summary>
    private bool m_needShowStart = true;

    /// <summary>
    /// Id of the pending hide timer, or -1 when none is pending.
    /// </summary>
    private int m_timerId = -1;

    //构造函数
    public PanelBattleReady()
    {
        SetPanelPrefabPath("UI/Battle/PanelBattleReady");
        AddPreLoadRes("UI/Battle/PanelBattleReady", EResType.UI);
		AddPreLoadRes("Atlas/Battle", EResType.Atlas);
    }

    //初始化
    public override void Init()
    {
        m_ready = m_tran.Find("ready").gameObject;
        m_start = m_tran.Find("start").gameObject;
		ExtendFuncHelper.TrySetActive(m_ready, true);
		ExtendFuncHelper.TrySetActive(m_start, false);
    }

    //初始化事件
    public override void InitEvent()
    {

    }

    //更新
    public override void Update()
    {
        // Nothing is checked while the panel is closed.
        if (!IsOpen())
        {
            return;
        }
        // Polled every frame until FightManager allows the start. Then it clears the
        // records, swaps ready for start, and hides the panel after 5 via the timer.
        if (Singleton<Lanratix.FightManager>.Instance.canStart && m_needShowStart)
        {
            Singleton<Lanratix.FightManager>.Instance.ClearBattleRecord();
			ExtendFuncHelper.TrySetActive(m_ready, false);
            m_needShowStart = false;
			ExtendFuncHelper.TrySetActive(m_start, true);
            m_timerId = TimerManager.SetTimeOut(5, delegate ()
            {
                if (m_start != null)
                {
					ExtendFuncHelper.TrySetActive(m_start, false);
                }
                HidePanel();
                m_timerId = -1;
            });
        }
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

    //销毁
    public override void OnDestroy()
    {
        // Removes a pending hide timer so its callback does not run after the panel is destroyed.
        if (m_timerId != -1)
        {
            TimerManager.RemoveTimeOut(m_timerId);
            m_timerId = -1;
        }
    }
}
