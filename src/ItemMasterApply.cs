/*
 * Renders one pending tutor or apprentice request with accept and refuse buttons. Awake caches
 * child widgets by fixed path, binds the head image to open the requester's profile, and binds
 * both buttons. OnSetData stores the Master_Apply_Info and fills in the icon, level, name and the
 * requester's verification message. The button handlers read m_info.isApprentice at click time to
 * choose which request type to answer, so a row must have data set before it is clicked.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ItemMasterApply : ItemRender
{
    /// <summary>
    /// Only m_id, m_namestr, m_level and m_sex are updated here, copied from info.data in
    /// OnSetData; m_id is reset to 0 in Awake.
    /// </summary>
    public FRIEND_STATE m_state;
    public Int64 m_id;
    public string m_namestr;
    public int m_level;
    public int m_icon;
    public int m_sex;
    public string m_desctxt;

    UIEffect m_myeffect;

    Image m_head;
    Image m_heroVip;
    Image m_Achieve;

    Text m_Honor;
    Text m_golace;
    Text m_alace;
    Text m_Namestxt;
    Text m_namelb;
    Image m_onlineImg;
    Text m_opHonor;
    RankLevel m_rankLevel;
    Image m_rankImg;
    Image m_sexSpriteImage;
    Image m_masterImg;
    Text m_master_flag;
    Master_Apply_Info m_info;
    Text m_achievetxt;

    GameObject m_recordInfo;
    GameObject m_heroDesc;
    Text m_descTxt;
    Image m_descImg;
    Image m_sexImg;
    GameObject m_opVIP;
    Image m_Opgbg;
    GameObject m_nameObj;
    Vector2 m_baseNameObjPos;
    Text m_title;
    Text m_family;
    Text m_online_text;
    GameObject m_onlineImgGO;
    Text m_accept_text;
    Text m_accept_content;

    Image m_goldaceImg;
    Image m_sliveraceImg;
    Image m_achieveImg;

    List<Image> m_Images = new List<Image>();
    List<Text> m_Texts = new List<Text>();
    List<GameObject> m_GamObjs = new List<GameObject>();

    GameObject m_refuseBtn;
    GameObject m_acceptBtn;

    public override void Awake()
    {
        var trans = this.transform;

        // Transform.Find returns null for a missing path, so a renamed prefab child makes the
        // chained GetComponent or gameObject call throw during Awake.
        m_head = trans.Find("headframe/head").GetComponent<Image>();
        m_heroVip = trans.Find("headframe/heroVip").GetComponent<Image>();

        // Clicking the head image opens the profile of the player whose request this row shows.
        UGUIClickHandler.Get(m_head).onClick = show_friend;
        m_Achieve = trans.Find("level/imgArmy").GetComponent<Image>();
        m_achievetxt = trans.Find("level/Text").GetComponent<Text>();
        m_Namestxt = trans.Find("namebk/name").GetComponent<Text>();
        m_namelb = trans.Find("viplvl").GetComponent<Text>();
        m_onlineImg = trans.Find("state").GetComponent<Image>();

        m_Honor = trans.Find("recordinfo/achieve/Text").GetComponent<Text>();
        m_golace = trans.Find("recordinfo/goldace/Text").GetComponent<Text>();
        m_alace = trans.Find("recordinfo/sliverace/Text").GetComponent<Text>();

        m_recordInfo = trans.Find("recordinfo").gameObject;
        m_heroDesc = trans.Find("desc").gameObject;

        m_descTxt = trans.Find("desc/Text").GetComponent<Text>();
        // The description text starts hidden.
        ExtendFuncHelper.TrySetActive(m_descTxt.gameObject, false);
        m_descImg = trans.Find("desc/Image").GetComponent<Image>();
        m_sexImg = trans.Find("sex").GetComponent<Image>();
        m_masterImg = trans.Find("master").GetComponent<Image>();

        m_id = 0L;

        m_opVIP = trans.Find("VIP").gameObject;
        m_Opgbg = trans.Find("VIP").GetComponent<Image>();
        m_nameObj = trans.Find("namebk/name").gameObject;
        m_baseNameObjPos = m_nameObj.GetComponent<RectTransform>().anchoredPosition;
        m_title = trans.Find("info/Text").GetComponent<Text>();
        m_family = trans.Find("family/Text").GetComponent<Text>();

        var m_optionList = trans.Find("optionList");
        m_online_text = trans.Find("online_text").GetComponent<Text>();
        m_onlineImgGO = trans.Find("online_logo").gameObject;
        m_opHonor = trans.Find("Honor/Text").GetComponent<Text>();

        m_refuseBtn = trans.Find("btn_refuse").gameObject;
        m_acceptBtn = trans.Find("btn_accept").gameObject;
        // Refusing shows a three-second "Rejected" float tip at once, before any server reply, and
        // then sends the answer with false.
        UGUIClickHandler.Get(m_refuseBtn).onClick = delegate (GameObject go, PointerEventData eventData)
        {
            FloatTipManager.GetInstance().ShowTips("Rejected", default(Vector4), default(Vector2), 3, 1f);
            // isApprentice selects which request is answered; the bool argument is the answer: true
            // accepts, false rejects.
            if (!m_info.isApprentice)
            {
                MasterManager.Send_tos_master_agree_master(m_info.data.id, false);
            }
            else
            {
                MasterManager.Send_tos_master_agree_apprentice(m_info.data.id, false);
            }
        };
        UGUIClickHandler.Get(m_acceptBtn).onClick = delegate (GameObject go, PointerEventData eventData)
        {
            // Accepting picks the same request type as refusing but answers true, and shows no
            // tip.
            if (!m_info.isApprentice)
            {
                MasterManager.Send_tos_master_agree_master(m_info.data.id, true);
            }
            else
            {
                MasterManager.Send_tos_master_agree_apprentice(m_info.data.id, true);
            }
        };

        m_goldaceImg = trans.Find("recordinfo/goldace").GetComponent<Image>();
        m_sliveraceImg = trans.Find("recordinfo/sliverace").GetComponent<Image>();
        m_achieveImg = trans.Find("recordinfo/achieve").GetComponent<Image>();

        // RankLevel is attached with AddComponent, so each run of Awake adds a new instance. These
        // lookups use the base-class m_tran.
        m_rankLevel = m_tran.Find("rankLevel").gameObject.AddComponent<RankLevel>();
        m_rankImg = m_tran.Find("rankLevel/Image").GetComponent<Image>();
        m_sexSpriteImage = m_tran.Find("sex_img").GetComponent<Image>();
        m_master_flag = m_tran.Find("master_flag/Text").GetComponent<Text>();


        // The verification line is a fixed "Verification:" prefix plus the requester's own
        // message.
        m_accept_text = m_tran.Find("accept_text/prefix_text").GetComponent<Text>();
        m_accept_content = m_tran.Find("accept_text/content").GetComponent<Text>();
    }

    /// <summary>
    /// Looks up the requester by the id stored in the last data set.
    /// </summary>
    void show_friend(GameObject go, PointerEventData eventData)
    {
        FriendModel.GetViewPlayerById(m_info.data.id);
    }

    /// <summary>
    /// data must be a Master_Apply_Info whose data member is filled in; every displayed value is
    /// read from info.data.
    /// </summary>
    protected override void OnSetData(object data)
    {
        Master_Apply_Info info = data as Master_Apply_Info;
        m_info = info;

        ExtendFuncHelper.SetSprite(m_head, ResourceManager.LoadRoleIcon(info.data.icon, 0), "");
        ExtendFuncHelper.SetSprite(m_Achieve, ResourceManager.LoadArmyIcon(info.data.level), "");
        m_achievetxt.text = string.Format("Lv.\n{0}", info.data.level);
        m_Namestxt.text = Game.PlayerProxy.GetDisplayName(info.data.name, info.data.id);

        m_id = info.data.id;
        m_namestr = info.data.name;
        m_level = info.data.level;
        m_sex = info.data.sex;
        // A sex value of 0 picks the male sprite, otherwise the female one. The object is
        // deactivated right after, so request rows never show the gender icon.
        ExtendFuncHelper.SetSprite(m_sexSpriteImage, ResourceManager.LoadSprite("Common2", m_sex == 0 ? "sexMale" : "sexFemale"));
        ExtendFuncHelper.TrySetActive(m_sexSpriteImage.gameObject, false);

        m_accept_text.text = "Verification:";
        // context is shown exactly as received.
        m_accept_content.text = info.data.context;
    }
}
