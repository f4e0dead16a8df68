using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tip for a newly reached achievement. Ids wait in a queue while a battle runs; DoShow() with no id
/// shows what waits, one tip after another.
/// </summary>
public class PanelTipAchieve : BasePanel
{
    const float SHOW_TIME = 3f;
    /// <summary>
    /// Static and shared by every caller. Ids wait here while a battle runs or a tip is open.
    /// </summary>
    static Queue<int> m_queue = new Queue<int>();

    Text m_txtName;
    Text m_txtDesc;
    float m_hideTime;

    public PanelTipAchieve()
    {
        SetPanelPrefabPath("UI/Achievement/PanelTipAchieve");
        AddPreLoadRes("UI/Achievement/PanelTipAchieve", EResType.UI);
    }

    public static void DoShow(int achieveId)
    {
        m_queue.Enqueue(achieveId);
        DoShow();
    }

    public static void DoShow()
    {
        // Shows one id at a time. During a battle ids stay queued until DoShow() is called again.
        if (m_queue.Count == 0 || UIManager.IsBattle() || UIManager.IsOpen<PanelTipAchieve>())
            return;
        UIManager.PopPanel<PanelTipAchieve>(new object[] { m_queue.Dequeue() }, false, null, true, LayerType.Tip);
    }

    public override void Init()
    {
        m_txtName = m_tran.Find("name").GetComponent<Text>();
        m_txtDesc = m_tran.Find("desc").GetComponent<Text>();
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        // m_params[0] must be a boxed int, as DoShow passes it.
        ConfigAchievementLine line = ConfigManager.GetConfig<ConfigAchievement>().GetLine((int)m_params[0]);
        m_txtName.text = line != null ? line.Name : "";
        m_txtDesc.text = line != null ? line.Desc : "";
        // Uses real time, so the 3 seconds run even when the game's time scale is 0.
        m_hideTime = Time.realtimeSinceStartup + SHOW_TIME;
    }

    public override void Update()
    {
        if (Time.realtimeSinceStartup < m_hideTime)
            return;
        // Hide first, because DoShow skips while this panel is open.
        HidePanel();
        DoShow();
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
}
