/*
 * Renders one slot of a corps match team. With null data it shows an empty placeholder; otherwise
 * it shows the member's portrait, frame, VIP badge, name and ready mark. The team entry supplies
 * only the id and ready flag, and the display details come from CorpsDataManager's member records
 * keyed by that id. The owner toggles the captain mark and the kick button separately from
 * OnSetData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemCorpsMatchMember : ItemRender
{
    #region UI变量

    Image head_img;
    GameObject captain_image;
    GameObject kick_btn;
    GameObject ready_image;
    Text name_txt;
    GameObject no_img;
    Image m_headFrame;
    public GameObject m_vip;
    public Text m_viplevel;
    #endregion;

    public override void Awake()
    {
        m_headFrame = m_tran.Find("head_img/bound").GetComponent<Image>();
        head_img = m_tran.Find("head_img").GetComponent<Image>();
        captain_image = m_tran.Find("captain_img").gameObject;
        kick_btn = m_tran.Find("kick_btn").gameObject;
        ready_image = m_tran.Find("ready_img").gameObject;
        name_txt = m_tran.Find("name_txt").GetComponent<Text>();
        no_img = m_tran.Find("no_img").gameObject;
        m_vip = m_tran.Find("head_img/vip").gameObject;
        m_viplevel = m_tran.Find("head_img/vip/Text").GetComponent<Text>();
        // Registered once in Awake. The handler reads m_renderData when clicked, so it acts on
        // whichever player the slot shows at that moment.
        UGUIClickHandler.Get(kick_btn).onPointerClick += OnClick;
    }

    #region EVENT

    private void OnClick(GameObject target, PointerEventData eventData)
    {
        // The member record supplies the name shown in the confirmation prompt.
        p_corps_member_toc member = CorpsDataManager.GetMemberById((m_renderData as p_corps_team_player).id);

        // The kick request is sent only from the callback passed to the tip panel, so it waits for
        // confirmation.
        UIManager.ShowTipPanel(string.Format("Kick <color=#ff0000>{0}</color> out of the team?", member.name), () =>
        {
            Singleton<졶.CorpsTeamManager>.Instance.ReqTeamKick((m_renderData as p_corps_team_player).id);
        }, null, true, true);
    }
    #endregion;

    protected override void OnSetData(object data)
    {
        // Null marks an empty slot. Portrait, captain mark, kick button, ready mark and name are
        // hidden, and the no_img placeholder is shown.
        if (data == null)
        {
            ExtendFuncHelper.TrySetActive(head_img.gameObject, false);
            ExtendFuncHelper.TrySetActive(captain_image, false);
            ExtendFuncHelper.TrySetActive(kick_btn, false);
            ExtendFuncHelper.TrySetActive(ready_image, false);
            ExtendFuncHelper.TrySetActive(name_txt.gameObject, false);
            ExtendFuncHelper.TrySetActive(no_img, true);
            return;
        }
        ExtendFuncHelper.TrySetActive(no_img, false);
        p_corps_team_player mData = data as p_corps_team_player;
        p_corps_member_toc lData = CorpsDataManager.m_MemList4[mData.id];
        ExtendFuncHelper.TrySetActive(head_img.gameObject, true);
        ExtendFuncHelper.TrySetActive(name_txt.gameObject, true);
        name_txt.text = lData.name;
        ExtendFuncHelper.TrySetActive(ready_image, mData.ready);
        ExtendFuncHelper.SetSprite(head_img, ResourceManager.LoadRoleIcon(lData.icon));
        // The frame is hidden when head_frame_id is 0, but the config line is still looked up and
        // its sprite assigned.
        ExtendFuncHelper.TrySetActive(m_headFrame.gameObject, lData.head_frame_id != 0);
        ConfigRoleIconBoxLine headbox = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(lData.head_frame_id);
        ExtendFuncHelper.SetSprite(m_headFrame, ResourceManager.LoadSprite("Common2", headbox.Icon));

        // The VIP badge shows only for a nonzero level; its text is set in either case.
        ExtendFuncHelper.TrySetActive(m_vip, lData.vip_level != 0);
        m_viplevel.text = lData.vip_level.ToString();
    }

    public void ShowCaptain(bool isShow)
    {
        if (captain_image != null)
        {
            ExtendFuncHelper.TrySetActive(captain_image, isShow);
        }
    }

    public void ShowKickBtn(bool isShow)
    {
        ExtendFuncHelper.TrySetActive(kick_btn, isShow);
    }
}
