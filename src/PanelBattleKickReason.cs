/*
 * Lets the player pick one of four reasons from buttons Button0 to Button3. In mode 0 the reasons
 * are for kicking a player in battle, and a click starts a kick vote. In mode 1 they are for
 * breaking up a tutor and apprentice bond, and a click only hides the panel. The reason sent is
 * the text of the clicked button, so the labels set by ChangeMode are what the server receives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using 졶;
using EventTrigger = 졶.EventTrigger;

public class PanelBattleKickReason : BasePanel
{
    public string[] m_battlereason;
    public string[] m_masterreason;
    public UnityEngine.UI.Text[] m_text;
    public int m_mode;
    public long m_id;
    public bool m_isMaster;
    public UnityEngine.UI.Text m_title;

    public PanelBattleKickReason()
    {
        SetPanelPrefabPath("UI/Setting/PanelBattleKickReason");
        AddPreLoadRes("UI/Setting/PanelBattleKickReason", EResType.UI);
        AddPreLoadRes("Atlas/Setting", EResType.Atlas);
    }

    //初始化
    public override void Init()
    {
        m_title = m_tran.Find("Text").GetComponent<Text>();
        // Both reason arrays hold exactly four entries, one per button.
        m_battlereason = new string[4];
        m_battlereason[0] = "Using illegal program";
        m_battlereason[1] = "Abuse other players";
        m_battlereason[2] = "No action for too long";
        m_battlereason[3] = "Take advantage of game bugs";

        m_masterreason = new string[4];
        m_masterreason[0] = "Haven't logged in for a long time";
        m_masterreason[1] = "Terrible relationship between tutor and apprentice";
        m_masterreason[2] = "I want others";
        m_masterreason[3] = "No comment";

        m_text = new UnityEngine.UI.Text[4];

        // Each button's label is its child Text, reached by the path "ButtonN/Text".
        for (int i = 0; i < 4; ++i)
            m_text[i] = m_tran.Find("Button" + i + "/Text").GetComponent<Text>();
    }

    public void ChangeMode(int mode)
    {
        // Modes other than 0 and 1 are stored but leave the title and labels as they were.
        m_mode = mode;
        if (mode == 0)
        {
            m_title.text = "Select a reason to kick a player";
            for (int i = 0; i < 4; ++i)
                m_text[i].text = m_battlereason[i];
        }
        else if (mode == 1)
        {
            m_title.text = "Please select a reason to break up";
            for (int i = 0; i < 4; ++i)
                m_text[i].text = m_masterreason[i];
        }

    }

    //初始化事件
    public override void InitEvent()
    {
        for (int i = 0; i < 4; ++i)
            EventTrigger.Get(m_tran.Find("Button" + i)).AddListener(OnKickOutVote);
        // The close button only hides the panel.
        EventTrigger.Get(m_tran.Find("Close")).AddListener(
            delegate(GameObject go, PointerEventData data)
            {
                HidePanel();
            });
    }

    void OnKickOutVote(GameObject target, PointerEventData eventData)
    {
        if (m_mode == 0)
        {
            if (target == null) return;

            const int INDEX = 0;

            string reason_str = target.GetComponentInChildren<Text>().text;
            // A kick needs m_params[0] to be the Battle_Record of the target; without it the click
            // does nothing and the panel stays open.
            if (HasParams(INDEX + 1))
            {
                // 战斗踢人
                Battle_Record record = m_params[INDEX] as Battle_Record;

                NetClient.Send(new tos_fight_begin_vote_kick { kicked_player_id = record.m_iPlayerId, reason = reason_str });

                // Hides the vote button on the record panel once a vote has been started.
                UIManager.GetPanel<PanelBattleRecord>().ShowVoteBtn(false);

                HidePanel();
            }

        }
        else if (m_mode == 1)
        {
            if (target == null) return;

            string reason_str = target.GetComponentInChildren<Text>().text;
            HidePanel();
        }
    }

    public override void OnShow()
    {
        // The reasons shown (and sent) are those of the panel's mode.
        ChangeMode(m_mode);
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

    }
}
