/*
 * Confirmation panel for leaving a match. OK sends a leave request, where the toggle decides
 * is_team_leave for a captain, and closes both this panel and the settings panel. Cancel closes
 * both and, on the web platform, switches full screen back on. OnShow slides the view in and,
 * under the "ow_rank" game rule, turns the toggle off and hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PanelLeaveTip : BasePanel
{
    private RectTransform m_tranView;
    private Text m_txtName;
    private Toggle m_leaveToggle;
    private Button m_btnOk;
    private Button m_btnCancel;
    private Vector2 m_originPos;

    public PanelLeaveTip()
    {
        SetPanelPrefabPath("UI/Main/PanelLeaveTip");
        AddPreLoadRes("UI/Main/PanelLeaveTip", EResType.UI);
    }

    public override void Init()
    {
        m_tranView = m_tran.Find("view").GetComponent<RectTransform>();
        m_txtName = m_tran.Find("view/txtName").GetComponent<Text>();
        m_leaveToggle = m_tran.Find("view/chooseLeave").GetComponent<Toggle>();
        // On by default; OnShow sets it again every time the panel opens.
        m_leaveToggle.isOn = true;
        m_btnOk = m_tran.Find("view/btnOk").GetComponent<Button>();
        m_btnCancel = m_tran.Find("view/btnCancel").GetComponent<Button>();
        m_originPos = m_tranView.anchoredPosition;
    }

    public override void InitEvent()
    {
        UIEventListener.Get(m_btnOk.gameObject).onClick += OnBtnOkClick;
        UIEventListener.Get(m_btnCancel.gameObject).onClick += OnBtnCancelClick;
        UIEventListener.Get(m_leaveToggle.gameObject).onClick += OnBtnChooseLeave;
    }

    private void OnBtnOkClick(GameObject target, PointerEventData eventdata)
    {
        // Only the captain's request uses the toggle, and everyone else sends is_team_leave false;
        // is_kick_out is true in both cases.
        if(TeamModel.getIsSelfCaptain())
        {
            NetClient.Send(new tos_fight_leave() { is_team_leave = m_leaveToggle.isOn, is_kick_out = true });
        }
        else
        {
            NetClient.Send(new tos_fight_leave() { is_team_leave = false, is_kick_out = true });
        }

        // While a stopwatch record is in progress, it is flagged as entered and a record request
        // is sent along with the leave.
        if (TimeManagerInstance.IsProcessingStopWatch)
        {
            TimeManagerInstance.IsEnterStopWatch = true;
            NetClient.Send(new tos_record_stop_watch());
        }

        HidePanel();

        PanelSetting panel = UIManager.GetPanel<PanelSetting>();
        if(panel != null)
        {
            panel.HidePanel();
        }
    }

    private void OnBtnCancelClick(GameObject target, PointerEventData eventdata)
    {
        HidePanel();

        PanelSetting panel = UIManager.GetPanel<PanelSetting>();
        if (panel != null)
        {
            panel.HidePanel();
        }
        HidePanel();

        // Full screen is switched back on after a cancel only on the web platform.
        if(Driver.m_platform == EnumPlatform.web)
        {
            UIManager.fullScreen = true;
        }
    }

    private void OnBtnChooseLeave(GameObject target, PointerEventData eventData)
    {
    }

    public override void OnShow()
    {
        // Starts 200 units to the right and tweens back to its resting position over 0.2 seconds.
        m_tranView.anchoredPosition = m_originPos + new Vector2(200f, 0f);
        TweenAnchoredPosition.Begin(m_tranView.gameObject, 0.2f, m_originPos);

        // Compares against the world manager's current game rule name.
        if (global::졶.WorldManager.singleton.GetGameRule() == "ow_rank")
        {
            m_leaveToggle.isOn = false;
            m_leaveToggle.gameObject.TrySetActive(false);
        }
        else
        {
            m_leaveToggle.isOn = true;
            m_leaveToggle.gameObject.TrySetActive(true);
        }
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
