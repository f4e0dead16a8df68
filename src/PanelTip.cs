using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box with OK and, optionally, Cancel and close buttons. Params: [0] TipPanelParams.
/// OK and Cancel hide the tip and then run their action.
/// </summary>
public class PanelTip : BasePanel
{
    protected Text m_txtTitle;
    protected Text m_txtMessage;
    protected RectTransform m_background;
    protected Button m_btnOk;
    protected Text m_txtOk;
    protected Button m_btnCancel;
    protected Text m_txtCancel;
    protected GameObject m_btnClose;

    protected TipPanelParams m_tipParams;
    private float m_countDownEnd;
    private int m_lastShownSec;

    public PanelTip()
        : this("UI/Common/PanelTip")
    {
    }

    protected PanelTip(string prefabPath)
    {
        SetPanelPrefabPath(prefabPath);
        AddPreLoadRes(prefabPath, EResType.UI);
    }

    public override void Init()
    {
        m_background = m_tran.Find("background").GetComponent<RectTransform>();
        m_txtTitle = m_tran.Find("background/title").GetComponent<Text>();
        m_txtMessage = m_tran.Find("background/Text").GetComponent<Text>();
        m_btnOk = m_tran.Find("background/btnOk").GetComponent<Button>();
        m_txtOk = m_tran.Find("background/btnOk/Text").GetComponent<Text>();
        m_btnCancel = m_tran.Find("background/btnCancel").GetComponent<Button>();
        m_txtCancel = m_tran.Find("background/btnCancel/Text").GetComponent<Text>();
        m_btnClose = m_tran.Find("background/btnClose").gameObject;
    }

    public override void InitEvent()
    {
        // The actions are read from m_tipParams at click time, so they are the ones from the
        // latest show.
        m_btnOk.gameObject.SetOnClickListener((target, eventData) => Close(m_tipParams != null ? m_tipParams.onOk : null));
        m_btnCancel.gameObject.SetOnClickListener((target, eventData) => Close(m_tipParams != null ? m_tipParams.onCancel : null));
        // The close button only hides the tip, and no action runs.
        m_btnClose.SetOnClickListener((target, eventData) => Close(null));
    }

    public override void OnShow()
    {
        // Without a TipPanelParams the panel keeps the texts and actions of its previous show.
        if (!HasParams(1) || !(m_params[0] is TipPanelParams))
        {
            return;
        }
        m_tipParams = (TipPanelParams)m_params[0];
        m_txtTitle.text = m_tipParams.title ?? "";
        m_txtTitle.gameObject.TrySetActive(!string.IsNullOrEmpty(m_tipParams.title));
        m_txtMessage.text = m_tipParams.message;
        // topAlign gives UpperLeft or UpperCenter, depending on leftAlign. leftAlign alone gives
        // MiddleLeft, and with neither flag the alignment is not touched.
        if (m_tipParams.leftAlign || m_tipParams.topAlign)
        {
            m_txtMessage.alignment = m_tipParams.topAlign
                ? (m_tipParams.leftAlign ? TextAnchor.UpperLeft : TextAnchor.UpperCenter)
                : TextAnchor.MiddleLeft;
        }
        // Both sides must be positive for the background to be resized.
        if (m_tipParams.width > 0 && m_tipParams.height > 0)
        {
            m_background.sizeDelta = new Vector2(m_tipParams.width, m_tipParams.height);
        }
        m_txtOk.text = string.IsNullOrEmpty(m_tipParams.okLabel) ? "OK" : m_tipParams.okLabel;
        m_txtCancel.text = string.IsNullOrEmpty(m_tipParams.cancelLabel) ? "Cancel" : m_tipParams.cancelLabel;
        m_btnCancel.gameObject.TrySetActive(m_tipParams.showCancel);
        m_btnClose.TrySetActive(m_tipParams.showCloseBtn);
        m_btnOk.interactable = true;
        // -1 matches no second, so the first count always writes the label.
        m_lastShownSec = -1;
        // 0 means no count. The end is in Time.time, so the count follows the game's time scale.
        m_countDownEnd = m_tipParams.countDownSec > 0 ? Time.time + m_tipParams.countDownSec : 0f;
        // With type 1, OK stays disabled until the count ends. Any other type hides the tip at the
        // end and runs neither action.
        if (m_countDownEnd > 0 && m_tipParams.countDownType == 1)
        {
            m_btnOk.interactable = false;
        }
        UpdateCountDown();
    }

    public override void OnHide()
    {
        // Stops Update from counting while the tip is hidden.
        m_countDownEnd = 0f;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public override void Update()
    {
        if (m_countDownEnd > 0 && IsOpen())
        {
            UpdateCountDown();
        }
    }

    /// <summary>
    /// Shows the seconds left on the OK button, and ends the count by the countDownType.
    /// </summary>
    private void UpdateCountDown()
    {
        if (m_countDownEnd <= 0)
        {
            return;
        }
        string label = string.IsNullOrEmpty(m_tipParams.okLabel) ? "OK" : m_tipParams.okLabel;
        float rest = m_countDownEnd - Time.time;
        if (rest > 0)
        {
            int sec = Mathf.CeilToInt(rest);
            // The label is rewritten only when the whole second changes. With 4.3 s left it shows
            // "OK(5)", and it turns to "OK(4)" once 4 s or less remain.
            if (sec != m_lastShownSec)
            {
                m_lastShownSec = sec;
                m_txtOk.text = string.Format("{0}({1})", label, sec);
            }
            return;
        }
        m_countDownEnd = 0f;
        m_txtOk.text = label;
        if (m_tipParams.countDownType == 1)
        {
            m_btnOk.interactable = true;
        }
        else
        {
            HidePanel();
        }
    }

    private void Close(Action action)
    {
        // Hiding first means nothing the action opens is hidden right after.
        HidePanel();
        if (action != null)
        {
            action();
        }
    }
}
