/*
 * Shows an ongoing kick vote: the target, the reason, who started it, the pro and con tallies and
 * a countdown, with buttons to vote for or against. m_params holds these in order: name, reason,
 * initiator, pro count, con count, seconds left as an int, and a bool saying whether the local
 * player may vote. refresh redraws the texts from the params and restarts the countdown. Update
 * ticks the countdown once per second and hides the panel when it runs out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using 졶;
using EventTrigger = 졶.EventTrigger;


public class PanelBattleKickInfo : BasePanel
{
    GameObject goProBtn;

    GameObject goConBtn;

    Text KickedNameTxt;

    Text KickedReasonTxt;

    Text SponsorNameTxt;

    Text ProTxt;

    Text ConTxt;

    Text SecondTxt;

    Text ProBtnTxt;

    Text ConBtnTxt;

    private float _last_time;

    /// <summary>
    /// -1 means no countdown is running.
    /// </summary>
    private float _end_time = -1;

    public PanelBattleKickInfo()
    {
        SetPanelPrefabPath("UI/Setting/PanelBattleKickInfo");
        AddPreLoadRes("UI/Setting/PanelBattleKickInfo", EResType.UI);
        AddPreLoadRes("Atlas/Setting", EResType.Atlas);
    }

    //初始化
    public override void Init()
    {
        goProBtn = m_tran.Find("ProButton").gameObject;
        goConBtn = m_tran.Find("ConButton").gameObject;
        ProBtnTxt = goProBtn.transform.Find("Text").GetComponent<Text>();
        ConBtnTxt = goConBtn.transform.Find("Text").GetComponent<Text>();

        KickedNameTxt = m_tran.Find("Offset/KickedNameTxt").GetComponent<Text>();
        KickedReasonTxt = m_tran.Find("Offset/KickedReasonTxt").GetComponent<Text>();
        SponsorNameTxt = m_tran.Find("Offset/SponsorNameTxt").GetComponent<Text>();
        ProTxt = m_tran.Find("Offset/ProTxt").GetComponent<Text>();
        ConTxt = m_tran.Find("Offset/ConTxt").GetComponent<Text>();
        SecondTxt = m_tran.Find("Offset/SecondTxt").GetComponent<Text>();
    }
    //初始化事件
    public override void InitEvent()
    {
        EventTrigger.Get(goProBtn.transform).AddListener(OnPro);
        EventTrigger.Get(goConBtn.transform).AddListener(OnCon);
    }

    public override void OnShow()
    {
        bool inAllow = (bool)m_params[6];

        ShowBtn(inAllow);

        refresh();
    }

    public void refresh(object[] params_ = null)
    {
        // New params, when given, replace the current ones before the texts are redrawn.
        if (params_ != null)
        {
            SetParams(params_);
        }

        KickedNameTxt.text = "Target: " + (string)m_params[0];
        KickedReasonTxt.text = "Reason:" + (string)m_params[1];

        SponsorNameTxt.text = "Initiator:" + (string)m_params[2];
        ProTxt.text = "Accept" + m_params[3];
        ConTxt.text = "Object" + m_params[4];
        SecondTxt.text = m_params[5] + " sec";

        setCD((int)m_params[5]);
    }

    void OnPro(GameObject target, PointerEventData eventData)
    {
        // 1 is a vote for and 2 a vote against; the buttons hide once a vote is sent.
        NetClient.Send(new tos_fight_vote_kick { pro_or_con = 1 });

        ShowBtn(false);
    }

    void OnCon(GameObject target, PointerEventData eventData)
    {
        NetClient.Send(new tos_fight_vote_kick { pro_or_con = 2 });

        ShowBtn(false);
    }

    void ShowBtn(bool isShow)
    {
        ExtendFuncHelper.TrySetActive(goProBtn, isShow);
        ExtendFuncHelper.TrySetActive(goConBtn, isShow);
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

    }

    //更新
    public override void Update()
    {
        if (_end_time == -1) return;
        // The text updates at most once per second of real time.
        if (Time.realtimeSinceStartup - _last_time >= 1)
        {
            _last_time = Time.realtimeSinceStartup;
            SecondTxt.text = string.Format("{0} sec", 
                _end_time > 0 ? TimeUtil.FormatTime((int)(_end_time - Time.realtimeSinceStartup)) : "0");

            // For example, setCD(30) at time 100 sets the end to 130, and the first tick at or
            // after 130 stops the countdown and hides the panel.
            if (_last_time >= _end_time)
            {
                _end_time = -1;

                _last_time = 0;

                HidePanel();
            }
        }
    }

    public void setCD(int value)
    {
        // A negative value turns the countdown off. Resetting the last tick to 0 lets the next
        // Update redraw the seconds text rather than wait up to a second.
        _end_time = value < 0 ? -1 : Time.realtimeSinceStartup + value;
        _last_time = 0;
    }
}
