/*
 * Renders one row in the mentorship list for a tutor, apprentice or mate. Awake caches child
 * widgets by fixed path and wires four option buttons, and OnSetData stores an ItemMasterInfo and
 * fills in the head icon, level, name, last login, gender and relation label. The click handlers
 * read the stored m_info when they run, so they act on whichever entry was set last. Option 2
 * opens a drop list, and both that list's selection and option 3 end in OnDropInfoSelect(string).
 * That method builds a friend record from the mentorship data and hands it to
 * PanelFriend.DoOption.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemMaster : ItemRender
{
    /// <summary>
    /// Of these public fields, only m_id, m_namestr, m_level and m_sex are updated, copied from the
    /// friend data in OnSetData; m_id is reset to 0 in Awake.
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
    ItemMasterInfo m_info;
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

    Image m_goldaceImg;
    Image m_sliveraceImg;
    Image m_achieveImg;

    List<Image> m_Images = new List<Image>();
    List<Text> m_Texts = new List<Text>();
    List<GameObject> m_GamObjs = new List<GameObject>();

    GameObject m_trainTopGO;
    GameObject m_trainSetGO;
    GameObject m_trainBuyGO;
    GameObject m_trainFreeGO;

    public override void Awake()
    {
        var trans = this.transform;

		// Every widget is located by a fixed child path in the row prefab. Transform.Find returns
		// null for a path that is missing, so a renamed child makes the chained GetComponent or
		// gameObject call throw here.
		m_head = trans.Find("headframe/head").GetComponent<Image>();
		m_heroVip = trans.Find("headframe/heroVip").GetComponent<Image>();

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
        // Records the name label's anchored position as laid out in the prefab, before any data is
        // applied.
        m_baseNameObjPos = m_nameObj.GetComponent<RectTransform>().anchoredPosition;
        m_title = trans.Find("info/Text").GetComponent<Text>();
        m_family = trans.Find("family/Text").GetComponent<Text>();

        var m_optionList = trans.Find("optionList");
        m_online_text = trans.Find("online_text").GetComponent<Text>();
        m_onlineImgGO = trans.Find("online_logo").gameObject;
        m_opHonor = trans.Find("Honor/Text").GetComponent<Text>();
        
		// Option0 to option3 map to untie, private chat, more functions and protect. The handlers
		// are bound once here and read m_info only when clicked.
		m_trainTopGO = m_optionList.Find("option0").gameObject;
		m_trainSetGO = m_optionList.Find("option1").gameObject;
		m_trainBuyGO = m_optionList.Find("option2").gameObject;
        m_trainFreeGO = m_optionList.Find("option3").gameObject;
        UGUIClickHandler.Get(m_trainTopGO).onClick = OnClickUntieMaster;
        UGUIClickHandler.Get(m_trainSetGO).onClick = OnClickPrivateChat;
        UGUIClickHandler.Get(m_trainBuyGO).onClick = OnClickMoreFunction;
        UGUIClickHandler.Get(m_trainFreeGO).onClick = OnClickProtect;

        m_goldaceImg = trans.Find("recordinfo/goldace").GetComponent<Image>();
        m_sliveraceImg = trans.Find("recordinfo/sliverace").GetComponent<Image>();
        m_achieveImg = trans.Find("recordinfo/achieve").GetComponent<Image>();

        // RankLevel is attached with AddComponent rather than looked up, so each run of Awake adds
        // another instance. These lookups go through the base-class m_tran instead of the local
        // trans.
        m_rankLevel = m_tran.Find("rankLevel").gameObject.AddComponent<RankLevel>();
        m_rankImg = m_tran.Find("rankLevel/Image").GetComponent<Image>();
        m_sexSpriteImage = m_tran.Find("sex_img").GetComponent<Image>();
        m_master_flag = m_tran.Find("master_flag/Text").GetComponent<Text>();
    }

    /// <summary>
    /// A MASTER relation sends the kick-master request, which takes no id. An APPRENTICE relation
    /// sends kick-apprentice with that apprentice's id. Any other relation, such as MATE, whose
    /// button OnSetData hides, does nothing.
    /// </summary>
    void OnClickUntieMaster(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (m_info.m_master_friend_data.relation == MasterType.MASTER)
        {
            string str = string.Format("Confirm to delete your tutor <Color='#996600'> {0} </Color>?", m_info.m_master_friend_data._master_data.name);
            // The request is sent only from the confirm callback; cancel has no callback, passed
            // as null.
            UIManager.ShowTipPanel(str, () =>
            {
                MasterManager.Send_tos_master_kick_master();
            }, null);
        }
        else if (m_info.m_master_friend_data.relation == MasterType.APPRENTICE)
        {
            string str = string.Format("Confirm to delete your apprentice <Color='#996600'> {0} </Color>?", m_info.m_master_friend_data._master_data.name);
            UIManager.ShowTipPanel(str, () =>
            {
                MasterManager.Send_tos_master_kick_apprentice(m_info.m_master_friend_data._master_data.id);
            }, null);
        }
    }

    /// <summary>
    /// Opens a chat with the player from m_friend_info and passes PanelFriend as the panel to use.
    /// A missing info object is logged and ignored.
    /// </summary>
    void OnClickPrivateChat(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (m_info == null || m_info.m_friend_info == null)
        {
            Logger.Error("m_info or m_info.m_friend_info is null, can't not chat");
            return;
        }

        FriendModel.ChatToSomeone(m_info.m_friend_info.m_data.player_id, m_info.m_friend_info.m_data.name, m_info.m_friend_info.m_data.sex, m_info.m_friend_info.m_data.level, m_info.m_friend_info.m_data.icon,UIManager.GetPanel<PanelFriend>());
    }
    /// <summary>
    /// Offers three choices (add, chat, look up) in a list dropped downward from PanelFriend's
    /// dropTarget, which is activated first. The chosen entry comes back through
    /// OnDropInfoSelect(ItemDropInfo), which forwards its subtype.
    /// </summary>
    void OnClickMoreFunction(GameObject go, PointerEventData eventData)
    {
        FriendDropTypes types = new FriendDropTypes();
        ItemDropInfo[] temps = { types.Add, types.Chat, types.LookUp };

        ExtendFuncHelper.TrySetActive(UIManager.GetPanel<PanelFriend>().dropTarget, true);
        UIManager.ShowDropList(temps, OnDropInfoSelect, UIManager.GetPanel<PanelFriend>().transform, UIManager.GetPanel<PanelFriend>().dropTarget.transform, new Vector2(0f, 0f), UIManager.Direction.Down, 145, 39, UIManager.DropListPattern.Ex);
    }
    /// <summary>
    /// Skips the drop list and runs the option named "Corps" directly.
    /// </summary>
    void OnClickProtect(GameObject go, PointerEventData eventData)
    {
        OnDropInfoSelect("Corps");
    }
    void OnDropInfoSelect(ItemDropInfo dpInfo)
    {
        OnDropInfoSelect(dpInfo.subtype);
    }
    /// <summary>
    /// Turns the mentorship data into a p_friend_data so PanelFriend can treat this player like a
    /// friend entry. Honor and handle are fixed at 1 and fight is false. Both name and nick_name
    /// take the player's name.
    /// </summary>
    void OnDropInfoSelect(string txt)
    {
        var panelFriend = UIManager.GetPanel<PanelFriend>();
        if (panelFriend != null)
        {
            p_friend_data pfd = new p_friend_data();
            pfd.player_id = this.m_info.m_master_friend_data._master_data.id;
            pfd.name = this.m_info.m_master_friend_data._master_data.name;
            pfd.sex = this.m_info.m_master_friend_data._master_data.sex;
            pfd.icon = this.m_info.m_master_friend_data._master_data.icon;
            pfd.honor = 1;
            pfd.level = this.m_info.m_master_friend_data._master_data.level;
            pfd.handle = 1;
            // A last_offline_time of 0 is replaced with the current timestamp, so logout_time is
            // never 0. Any nonzero value is copied unchanged.
            if (this.m_info.m_master_friend_data._master_data.last_offline_time == 0)
            {
                pfd.logout_time = TimeUtil.GetNowTimeStamp();
            }
            else
            {
                pfd.logout_time = this.m_info.m_master_friend_data._master_data.last_offline_time;
            }
            pfd.nick_name = this.m_info.m_master_friend_data._master_data.name;
            pfd.fight = false;
            FriendInfo pinfo = new FriendInfo();
            pinfo.m_data = pfd;
            pinfo.m_isStyle = true;
            pinfo.m_des = 0;
            // The record is wrapped as a styled FriendInfo tagged Recommend and passed with the
            // option text to DoOption.
            pinfo.tags = FriendTagsType.Recommend;
            panelFriend.DoOption(txt, pinfo);
        }        
        // dropTarget is hidden after every selection, including the protect path, which never
        // showed it.
        ExtendFuncHelper.TrySetActive(UIManager.GetPanel<PanelFriend>().dropTarget, false);
    }

    /// <summary>
    /// data must be an ItemMasterInfo with m_friend_info filled in. Display fields come from
    /// m_friend_info, while the relation and graduation state come from m_master_friend_data.
    /// </summary>
    protected override void OnSetData(object data)
    {
        ItemMasterInfo info = data as ItemMasterInfo;
        FriendInfo finfo = info.m_friend_info;
        m_info = info;

        // The title line shows the last-login text derived from logout_time.
        m_title.text = TimeUtil.LastLoginString(finfo.m_data.logout_time);
        ExtendFuncHelper.SetSprite(m_head, ResourceManager.LoadRoleIcon(finfo.m_data.icon, 0), "");
        ExtendFuncHelper.SetSprite(m_Achieve, ResourceManager.LoadArmyIcon(finfo.m_data.level), "");
        m_achievetxt.text = string.Format("Lv.\n{0}", finfo.m_data.level);
        m_Namestxt.text = Game.PlayerProxy.GetDisplayName(finfo.m_data.name, finfo.m_data.player_id);
        ExtendFuncHelper.TrySetActive(m_title.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_heroVip.gameObject, false);

        m_id = finfo.m_data.player_id;
        m_namestr = finfo.m_data.name;
        m_level = finfo.m_data.level;
        m_sex = finfo.m_data.sex;

        // A sex value of 0 selects the male sprite; any other value selects the female one.
        ExtendFuncHelper.SetSprite(m_sexSpriteImage, ResourceManager.LoadSprite("Common2", m_sex == 0 ? "sexMale" : "sexFemale"));

        // The untie option is hidden only for MATE relations.
        if (info.m_master_friend_data.relation == MasterType.MATE)
        {
            ExtendFuncHelper.TrySetActive(m_trainTopGO, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_trainTopGO, true);
        }

        // Only MASTER gets "Tutor". Every other relation, MATE included, shows the graduation
        // state of _master_data.
        if (info.m_master_friend_data.relation == MasterType.MASTER)
        {
            m_master_flag.text = "Tutor";
        }
        else
        {
            if (info.m_master_friend_data._master_data.graduate)
            {
                m_master_flag.text = "Apprenticeship ended";
            }
            else
            {
                m_master_flag.text = "Haven't finished apprenticeship";
            }
        }
    }
}

/// <summary>
/// Pairs the mentorship record with a FriendInfo. m_friend_info is non-null by default, but
/// m_master_friend_data must be assigned before the row uses it.
/// </summary>
public class ItemMasterInfo
{
    public Master_Friend_Data m_master_friend_data;
    public FriendInfo m_friend_info = new FriendInfo();
}
