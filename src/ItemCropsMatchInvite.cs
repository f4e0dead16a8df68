/*
 * Renders one corps member in the team-invite list with name, score title and icon, portrait,
 * frame and VIP badge. It also picks the status text and whether the invite button shows. The
 * button starts visible and is hidden when the member is already in the team, offline or fighting,
 * or when the team list holds 5 entries. Clicking sends a team invite for the member currently
 * bound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemCropsMatchInvite : ItemRender
{
    #region UI变量
    Text  name_txt;
    GameObject invite_btn;
    Text  status_txt;
    Text rank_txt;
    Image rank_img;
    Image head_img;
    Image m_headFrame;
    public GameObject m_vip;
    public Text m_viplevel;
    #endregion;

    public override void Awake()
    {
        name_txt = m_tran.Find("name_txt").GetComponent<Text>();
        invite_btn = m_tran.Find("invite_btn").gameObject;
        status_txt = m_tran.Find("status_txt").GetComponent<Text>();
        rank_txt = m_tran.Find("rank_txt").GetComponent<Text>();
        rank_img = m_tran.Find("rank_img").GetComponent<Image>();
        head_img = m_tran.Find("head_img").GetComponent<Image>();
        m_headFrame = m_tran.Find("head_img/bound").GetComponent<Image>();
        m_vip = m_tran.Find("head_img/vip").gameObject;
        m_viplevel = m_tran.Find("head_img/vip/Text").GetComponent<Text>(); 
        UGUIClickHandler.Get(invite_btn).onPointerClick += OnClick;
    }

     #region EVENT

    private void OnClick(GameObject target, PointerEventData eventData)
    {
        // Reads m_renderData at click time, so the invite targets whichever member the row now
        // shows.
        Singleton<졶.CorpsTeamManager>.Instance.ReqTeamInvite((m_renderData as p_corps_member_toc).id);
    }
     #endregion;

    protected override void OnSetData(object data)
    {
        p_corps_member_toc mData = data as p_corps_member_toc;
        name_txt.text = mData.name;
        // The honor score is mapped to a score title, which supplies both the rank text and the
        // rank icon key.
        TDScoreTitle tItemData = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitleByScore(mData.honor);
        rank_txt.text = tItemData.Name;
        ExtendFuncHelper.SetSprite(rank_img, ResourceManager.LoadSprite("Common2", tItemData.IconKey));
        // Green "Online" is the default status, and the steps below may overwrite it.
        status_txt.text = "<Color=#00FF00>" + "Online" + "</Color>";
        ExtendFuncHelper.TrySetActive(invite_btn, true);
        // Members already in the team are matched by id and marked "Joined".
        for (int i = 0; i < Singleton<졶.CorpsTeamManager>.Instance.teamInfo.list.Length; i++)
        {
            if (mData.id == Singleton<졶.CorpsTeamManager>.Instance.teamInfo.list[i].id)
            {
                status_txt.text = "Joined";
                ExtendFuncHelper.TrySetActive(invite_btn, false);
                break;
            }
        }
        ExtendFuncHelper.SetSprite(head_img, ResourceManager.LoadRoleIcon(mData.icon));
        ExtendFuncHelper.TrySetActive(m_headFrame.gameObject, mData.head_frame_id != 0);
        ConfigRoleIconBoxLine headbox = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(mData.head_frame_id);
        ExtendFuncHelper.SetSprite(m_headFrame, ResourceManager.LoadSprite("Common2", headbox.Icon));
        ExtendFuncHelper.TrySetActive(m_vip, mData.vip_level != 0);
        m_viplevel.text = mData.vip_level.ToString();
        // A nonzero handle is treated as online. The later checks run after the team scan and
        // overwrite its status, so a joined member who is fighting shows "Fighting", and an
        // offline one shows a last-login string.
        if (mData.handle != 0)
        {
            Util.SetGoGrayShader(gameObject, false);
            // A team list of length 5 is treated as full, so invites are hidden for everyone.
            if (Singleton<졶.CorpsTeamManager>.Instance.teamInfo != null && Singleton<졶.CorpsTeamManager>.Instance.teamInfo.list.Length == 5)
            {
                ExtendFuncHelper.TrySetActive(invite_btn, false);
            }
            if (mData.fight)
            {
                status_txt.text = "Fighting";
                ExtendFuncHelper.TrySetActive(invite_btn, false);
            }
        }
        else
        {
            status_txt.text = TimeUtil.LastLoginString(mData.logout_time);
            // A gray shader marks offline members; online rows have it removed above.
            Util.SetGoGrayShader(gameObject, true);
            ExtendFuncHelper.TrySetActive(invite_btn, false);
        }
    }
}
