/*
 * One preset recruitment message row in the notice list. Tapping it sends that message's config ID
 * as a recruitment post, limited by one static timestamp shared by all rows. After sending, it
 * calls PanelTeamList.clickBtnNotice, which toggles the open list closed.
 */
using UnityEngine;
using UnityEngine.UI;

class TeamRecruitMsgItemRender : ItemRender
{
    Text txt_msg;
    /// <summary>
    /// Static, so a single cooldown covers every row; it starts at 0, so the first post is accepted
    /// once the interval has passed since startup.
    /// </summary>
    static float s_lastSendTime;
    ConfigTeamRecruitLine m_data;

    public override void Awake()
    {
        txt_msg = m_tran.Find("txt_msg").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        m_data = (ConfigTeamRecruitLine)data;
        txt_msg.text = m_data.words;
        UGUIClickHandler.Get(m_tran.Find("bg").gameObject).RemoveAllHandlers();
        UGUIClickHandler.Get(m_tran.Find("bg").gameObject).AddPointerClick(click);
    }

    void click(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        TeamDefine.log("click " + m_data.words);
        // The interval is read from config on every click; with an interval of 30 and a last post
        // at 100, clicks before 130 are refused.
        if (Time.realtimeSinceStartup - s_lastSendTime < TeamDefine.get_recruit_interval())
        {
            TipsManager.Instance.ShowTips("You’ve already posted recruitment message.");
            return;
        }
        s_lastSendTime = Time.realtimeSinceStartup;
        TeamModel.send_team_recruit((byte)m_data.ID);
        // The list is open when a row is clicked, so this toggle closes it, re-running the captain
        // and public checks first.
        PanelTeamList.Instance.clickBtnNotice();
    }
}
