using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A PanelTip for long texts: the message scrolls, and the size is given by the caller.
/// </summary>
public class PanelTipMulText : PanelTip
{
    private ScrollRect m_scroll;

    public PanelTipMulText()
        : base("UI/Common/PanelTipMulText")
    {
    }

    public override void Init()
    {
        base.Init();
        m_scroll = m_tran.Find("background/ScrollView").GetComponent<ScrollRect>();
    }

    public override void OnShow()
    {
        base.OnShow();
        if (m_tipParams == null)
        {
            return;
        }
        // Line breaks come as <br/> tags (UIManager.ShowTipMulLineTextPanel).
        m_txtMessage.text = m_tipParams.message.Replace("<br/>", "\n");
        m_scroll.enabled = m_tipParams.canScroll;
        m_scroll.verticalNormalizedPosition = 1f;
    }
}
