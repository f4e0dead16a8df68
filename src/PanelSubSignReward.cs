using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Monthly sign-in view of PanelLoginReward: asks for the sign-in data on show, shows how many days
/// are signed this month and signs today in (sign-in type 1, the monthly one).
/// </summary>
public class PanelSubSignReward : BasePanel
{
    public const int SIGN_IN_TYPE = 1;  // 月签到的服务器类型ID

    private Text m_txtTimes;
    private Button m_btnSign;
    private p_signin_data_toc m_data;

    public PanelSubSignReward()
    {
        SetPanelPrefabPath("UI/Welfare/PanelSubSignReward");
        AddPreLoadRes("UI/Welfare/PanelSubSignReward", EResType.UI);
    }

    public override void Init()
    {
        m_txtTimes = m_tran.Find("txtTimes").GetComponent<Text>();
        m_btnSign = m_tran.Find("btnSign").GetComponent<Button>();
    }

    public override void InitEvent()
    {
        UGUIClickHandler.Get(m_btnSign.gameObject).onPointerClick += (GameObject target, PointerEventData eventData) =>
        {
            // No request is sent once today is signed.
            if (!SignedToday())
            {
                NetClient.Send(new tos_player_sign_in() { type = SIGN_IN_TYPE });
            }
        };
    }

    /// <summary>
    /// Compares calendar dates only, so a sign-in at any time today counts. With no data yet it
    /// returns false, and the button stays enabled.
    /// </summary>
    private bool SignedToday()
    {
        if (m_data == null)
        {
            return false;
        }
        DateTime signTime = TimeUtil.GetTime(m_data.last_sginin_time);
        return signTime.Date == TimeUtil.GetNowTime().Date;
    }

    private void UpdateView()
    {
        m_txtTimes.text = string.Format("Signed in {0} days this month", m_data == null ? 0 : m_data.signined_times);
        m_btnSign.interactable = !SignedToday();
    }

    void Toc_player_signin_data(toc_player_signin_data data)
    {
        // An answer without monthly data keeps the data held before.
        if (data.monthly_signin != null)
        {
            m_data = data.monthly_signin;
        }
        UpdateView();
    }

    void Toc_player_sign_in(toc_player_sign_in data)
    {
        // Only the monthly sign-in's answer belongs to this view.
        if (data.type != SIGN_IN_TYPE) return;
        m_data = data.data;
        UpdateView();
    }

    public override void OnShow()
    {
        // Asks for fresh data and shows what is held so far until the answer comes (0 days before
        // any data arrives).
        NetClient.Send(new tos_player_signin_data());
        UpdateView();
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
