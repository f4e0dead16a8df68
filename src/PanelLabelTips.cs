/*
 * Shows a one-line announcement banner for a fixed time: OnShow takes the text from the first
 * panel parameter, widens the background to fit it and starts a timer, and Update hides the panel
 * once the time has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Pop the in-game announcement
/// </summary>
public class PanelLabelTips:BasePanel
{
    /// <summary>
    /// Display time in seconds, measured in real time so time scaling does not change it.
    /// </summary>
    private const float m_showTime = 5 ;
    RectTransform m_image;
    Text m_text;
    RectTransform m_textTran;
    float m_startShowTime;
    bool m_startUpdate;
    public PanelLabelTips()
    {
        SetPanelPrefabPath("UI/AntiAddiction/PanelLabelTips");
        AddPreLoadRes("UI/AntiAddiction/PanelLabelTips", EResType.UI,0);
        AddPreLoadRes("Atlas/Battle", EResType.Atlas,0);
    }
    public override void Init()
    {
        m_image = m_tran.Find("Image").GetComponent<RectTransform>();
        m_text = m_tran.Find("Image/Text").GetComponent<Text>();
        m_textTran = m_text.GetComponent<RectTransform>();
    }
    public override void InitEvent()
    {
        
    }

    public override void OnBack()
    {
        
    }

    public override void OnDestroy()
    {

    }

    public override void OnHide()
    {
    }

    public override void OnShow()
    {
        // Without a parameter the panel hides at once.
        if (!HasParams(1))
        {
            this.HidePanel();
            return;
        }
        string _TipStr = (string)m_params[0];
        m_text.text = _TipStr;
        // Width is the text's preferred width plus 150, with the height kept; for example,
        // 400-pixel text gives a 550-wide banner.
        m_image.sizeDelta = new Vector2(m_text.preferredWidth+150, m_image.sizeDelta.y);
        m_startShowTime = Time.realtimeSinceStartup;
        m_startUpdate = true;
    }
    
    public override void Update()
    {
        // Inactive until OnShow starts the timer; the flag is cleared before hiding so the panel
        // is hidden only once.
        if (!m_startUpdate) return;
        if (Time.realtimeSinceStartup - m_startShowTime > m_showTime)
        {
            m_startUpdate = false;
            this.HidePanel();
        }
    }
}
