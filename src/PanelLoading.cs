using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading screen. Params: [0] ResourceItem[] to load, [1] callback run once when all are loaded;
/// the screen then hides itself. The bar shows the share of items loaded.
/// </summary>
public class PanelLoading : BasePanel
{
    private Slider m_progress;
    private Text m_txtProgress;
    private Action m_callBack;
    private int m_total;
    private int m_loaded;
    private bool m_finished;

    /// <summary>
    /// The one loading screen UIManager shows.
    /// </summary>
    public static PanelLoading singleton
    {
        get { return UIManager.CreatePanel<PanelLoading>(); }
    }

    public PanelLoading()
    {
        m_isCreateRayCaster = false;
        SetPanelPrefabPath("UI/Common/PanelLoading");
        AddPreLoadRes("UI/Common/PanelLoading", EResType.UI);
        AddPreLoadRes("Atlas/Loading", EResType.Atlas);
    }

    public override void Init()
    {
        m_progress = m_tran.Find("progress").GetComponent<Slider>();
        m_txtProgress = m_tran.Find("progress/Text").GetComponent<Text>();
    }

    public override void InitEvent()
    {
    }

    public override void OnShow()
    {
        if (!HasParams(1))
        {
            return;
        }
        ResourceItem[] items = (ResourceItem[])m_params[0];
        m_callBack = HasParams(2) ? (Action)m_params[1] : null;
        Reset();
        m_total = items.Length;
        ResourceManager.LoadMulti(items, (item) => { m_loaded++; }, () => { m_finished = true; });
    }

    /// <summary>
    /// Puts the bar back at the start.
    /// </summary>
    public void Reset()
    {
        m_total = 0;
        m_loaded = 0;
        m_finished = false;
        if (m_progress != null)
        {
            SetProgress(0f);
        }
    }

    private void SetProgress(float value)
    {
        m_progress.value = value;
        m_txtProgress.text = Mathf.RoundToInt(value * 100) + "%";
    }

    public override void OnHide()
    {
        m_params = null;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        if (!IsOpen())
        {
            return;
        }
        SetProgress(m_total > 0 ? Mathf.Clamp01((float)m_loaded / m_total) : 1f);
        if (m_finished)
        {
            m_finished = false;
            // The callback is cleared before it runs, so it runs once.
            Action callBack = m_callBack;
            m_callBack = null;
            HidePanel();
            if (callBack != null)
            {
                callBack();
            }
        }
    }
}
