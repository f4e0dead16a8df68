/*
 * Renders one row of the friend list and routes its buttons to the friend panel. OnSetData takes a
 * FriendInfo and fills the head, frame, VIP, level, name, sex, online state, tutor mark, rank
 * score and intimacy or relationship widgets. SetOption then lays out up to three option buttons
 * from a static map keyed by the row's tag. Each button carries its action string in a DataRecord.
 * A click either forwards that string to PanelFriend.DoOption or, for the "Other" marker, opens
 * the tag's full drop list, whose picks take the same path. Awake must run before OnSetData, since
 * it caches every widget the later steps write to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemFriend : ItemRender
{
    private Image image_headIcon;
    private Image m_imgVip;
    private Image image_armyIcon;
    private Text m_levelText;
    private Text m_nameText;
    private Text m_vipLvl;
    private Image m_icImgNew;
    private Text imgStyle;
    private Text m_goldAce;
    private Text m_silverAce;
    private Image imgSex;
    public FRIEND_STATE m_state;
    private GameObject goArmyStat;
    private GameObject goImgDesc;
    private Text m_textDesc;
    private Image image_imgMaster;
    private Image m_imgDesc;
    private GameObject m_onlineImg;
    private Text m_onlineTxt;
    /// <summary>
    /// Public copies of the bound friend's id, name, level and sex are written in OnSetData; Awake
    /// resets m_id to 0.
    /// </summary>
    public long m_id;
    public string m_namestr;
    public int m_level;
    public int m_icon;
    public int m_sex;
    public string m_desctxt;
    private UIEffect m_uiEffect;
    private Image m_imgGoldAce;
    private Image m_imgSliverAce;
    private Image m_imgAchieve;
    private Text m_textRank;
    private RankLevel level;
    private Image optionRankLevel;
    private Image image_headFrame;
    public FriendTagsType type;
    /// <summary>
    /// Set on each binding. The click handlers pass it to PanelFriend, so they act on whichever
    /// friend was bound last.
    /// </summary>
    private FriendInfo m_friendInfo;
    public GameObject m_vip;
    public Text m_viplevel;
    private GameObject m_bg;
    /// <summary>
    /// Shared by all rows and null until m_DropListMap fills it on first use.
    /// </summary>
    private static Dictionary<FriendTagsType, ItemDropInfo[]> m_dropListMap;
    private Image m_imgVipBg;
    private GameObject m_goVipBg;
    private GameObject m_name_obj;
    /// <summary>
    /// Anchored position of the name label as laid out in the prefab, captured in Awake.
    /// </summary>
    private Vector2 m_name_postion;
    private Text m_lastLogintxt;
    private Text m_familyTextTop;
    private GameObject optionView;
    private GameObject m_qinmiduObj;
    private Text m_qinmiduValue;
    private Image m_qinmiduIcon;
    private GameObject m_relationObj;
    private Text m_relationValue;
    private Image m_relationIcon;

    /// <summary>
    /// Parallel lists filled in Awake for option0 to option2; index i in each list belongs to the
    /// same button.
    /// </summary>
    private List<Image> m_imgOptionList = new List<Image>();
    private List<Text> m_textOptionList = new List<Text>();
    private List<GameObject> m_imageOptionEffFoodPoint = new List<GameObject>();

    /// <summary>
    /// Builds the tag-to-actions map on the first call and returns the same instance afterwards.
    /// Array order matters because SetOption turns the first entries into buttons: Friend has eight
    /// entries, so it shows Chat and Corps and leaves the rest behind More. Every FriendTagsType a
    /// row can carry must be a key here, otherwise the indexer throws KeyNotFoundException.
    /// </summary>
    private static Dictionary<FriendTagsType, ItemDropInfo[]> m_DropListMap()
    {
        if (m_dropListMap == null)
        {
            // One FriendDropTypes instance supplies every entry, so arrays that list the same
            // action share one ItemDropInfo object.
            FriendDropTypes drops = new FriendDropTypes();
            m_dropListMap = new Dictionary<FriendTagsType, ItemDropInfo[]>();
            m_dropListMap.Add(FriendTagsType.Friend, new ItemDropInfo[]
                { drops.Chat,  drops.Invite, drops.Del, drops.LookUp, drops.Defriend, drops.GetMaster ,drops.GetApprentice, drops.View
                });
            m_dropListMap.Add(FriendTagsType.Master, new ItemDropInfo[]
            { drops.Chat,  drops.Invite, drops.LookUp
            });
            m_dropListMap.Add(FriendTagsType.Apply, new ItemDropInfo[]
            { drops.Agree,  drops.Ignore, drops.LookUp, drops.Chat,
            });
            m_dropListMap.Add(FriendTagsType.Recommend, new ItemDropInfo[]
            { drops.Chat, drops.LookUp, drops.Add
            });
            m_dropListMap.Add(FriendTagsType.BlackList, new ItemDropInfo[]
            { drops.LookUp, drops.Remove
            });
            m_dropListMap.Add(FriendTagsType.Family, new ItemDropInfo[]
            { drops.Chat, drops.Invite, drops.LookUp
            });
            m_dropListMap.Add(FriendTagsType.Recent, new ItemDropInfo[]
            { drops.Chat, drops.LookUp, drops.Add
            });
            m_dropListMap.Add(FriendTagsType.FB, new ItemDropInfo[]
            { drops.Chat, drops.Add
            });
        }
        return m_dropListMap;
    }

    /// <summary>
    /// Caches widgets by fixed child paths under the prefab. A renamed child makes Find return
    /// null, and the GetComponent call that follows then throws. Also wires the three option
    /// buttons and the gift button to their click handlers.
    /// </summary>
    public override void Awake()
    {
        var trans = this.transform;
        image_headIcon = trans.Find("bg/headframe/head").GetComponent<Image>();
        image_headFrame = m_tran.Find("bg/headframe/head/bound").GetComponent<Image>();
        image_armyIcon = trans.Find("bg/level/imgArmy").GetComponent<Image>();
        m_levelText = trans.Find("bg/level/Text").GetComponent<Text>();
        m_nameText = trans.Find("bg/namebk/name").GetComponent<Text>();
        m_vipLvl = trans.Find("bg/viplvl").GetComponent<Text>();
        m_icImgNew = trans.Find("bg/state").GetComponent<Image>();
        imgStyle = trans.Find("bg/recordinfo/achieve/Text").GetComponent<Text>();
        m_imgVip = trans.Find("bg/headframe/heroVip").GetComponent<Image>();
        m_vip = m_tran.Find("bg/headframe/head/vip").gameObject;
        m_viplevel = m_tran.Find("bg/headframe/head/vip/Text").GetComponent<Text>();
        m_goldAce = trans.Find("bg/recordinfo/goldace/Text").GetComponent<Text>();
        m_silverAce = trans.Find("bg/recordinfo/sliverace/Text").GetComponent<Text>();
        goArmyStat = trans.Find("bg/recordinfo").gameObject;
        goImgDesc = trans.Find("bg/desc").gameObject;
        m_textDesc = trans.Find("bg/desc/Text").GetComponent<Text>();
        // The description text starts hidden; later code sets only the description image under
        // bg/desc.
        ExtendFuncHelper.TrySetActive(m_textDesc.gameObject,false);
        m_imgDesc = trans.Find("bg/desc/Image").GetComponent<Image>();
        imgSex = trans.Find("bg/sex").GetComponent<Image>();
		image_imgMaster = trans.Find("bg/master").GetComponent<Image>();
        m_id = 0;

        m_imgVipBg = trans.Find("bg/VIP").GetComponent<Image>();
        m_goVipBg = trans.Find("bg/VIP").gameObject;
        m_name_obj = trans.Find("bg/namebk/name").gameObject;
        m_name_postion = m_name_obj.GetComponent<RectTransform>().anchoredPosition;
        m_lastLogintxt = trans.Find("bg/info/Text").GetComponent<Text>();
        m_familyTextTop = trans.Find("bg/family/Text").GetComponent<Text>();
        Transform trans_options = trans.Find("bg/optionList");
        m_onlineTxt = trans.Find("bg/online_text").GetComponent<Text>();
        m_onlineImg = trans.Find("bg/online_logo").gameObject;
        m_textRank = trans.Find("bg/Honor/Text").GetComponent<Text>();
        
        // Expects exactly three children, option0 to option2, under bg/optionList, each with Text
        // and Image children. All three share OnOpitonClick, which tells them apart by the
        // DataRecord that SetOption attaches.
        for (int i = 0; i < 3; i++)
        {
            var tr = trans_options.Find("option" + i);
            m_imgOptionList.Add(tr.GetComponent<Image>());
            m_textOptionList.Add(tr.Find("Text").GetComponent<Text>());
            m_imageOptionEffFoodPoint.Add(tr.Find("Image").gameObject);
            Util.Get(tr.gameObject).onClick = OnOpitonClick;
        }
        m_imgGoldAce = trans.Find("bg/recordinfo/goldace").GetComponent<Image>();
        m_imgSliverAce = trans.Find("bg/recordinfo/sliverace").GetComponent<Image>();
        m_imgAchieve = trans.Find("bg/recordinfo/achieve").GetComponent<Image>();

        // RankLevel is added here as a new component rather than looked up; OnSetData drives it
        // through Show.
        level = m_tran.Find("bg/rankLevel").gameObject.AddComponent<RankLevel>();

        optionRankLevel = m_tran.Find("bg/rankLevel/Image").GetComponent<Image>();

        optionView = m_tran.Find("optionView").gameObject;
        m_bg = m_tran.Find("bg").gameObject;

        // The gift button sends a gift to the bound friend.
        Util.Get(optionView).onClick = OnViewClick;

        m_qinmiduObj = m_tran.Find("qinmidu").gameObject;
        m_qinmiduValue = m_tran.Find("qinmidu/icon/Text").GetComponent<Text>();
        m_qinmiduIcon = m_tran.Find("qinmidu/icon").GetComponent<Image>();
        m_relationObj = m_tran.Find("relationship").gameObject;
        m_relationValue = m_tran.Find("relationship/icon/Text").GetComponent<Text>();
        m_relationIcon = m_tran.Find("relationship/icon").GetComponent<Image>();
    }

    /// <summary>
    /// Handles a click on any of the three option buttons. A button with no DataRecord, because
    /// SetOption never ran for it, is ignored. The row is marked selected on the panel first, so
    /// the drop list and the later DoOption call both work on this friend.
    /// </summary>
    private void OnOpitonClick(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        var record = go.GetComponent<DataRecord>();
        if (record == null)
            return;
        var strtype = record.data[0] as string;
        UIManager.GetPanel<PanelFriend>().SetSelectedItem(m_friendInfo);
        // "Other" is the marker SetOption stores for the More button; any other string is a real
        // action subtype and goes straight to OnOptionAction.
        if (strtype == "Other")
        {
            var infoList = m_DropListMap()[m_friendInfo.tags];
            // Players below level 5 get the Friend list without the tutor and apprentice entries,
            // so a level 4 player sees Chat, Corps, Delete, View, Block and Observe.
            if (m_friendInfo.tags == FriendTagsType.Friend && GlobalMenuManager.m_selfInfo.level < 5)
            {
                var drops = new FriendDropTypes();
                infoList = new ItemDropInfo[]
                        { drops.Chat, drops.Invite, drops.Del, drops.LookUp, drops.Defriend, drops.View
                        };
            }
            // dropTarget stays shown while the list is open and is hidden again in OnOptionAction
            // once an entry is picked.
            ExtendFuncHelper.TrySetActive(UIManager.GetPanel<PanelFriend>().dropTarget, true);
            // Picks come back through OnDropClick, so drop entries and direct buttons end in the
            // same DoOption call.
            UIManager.ShowDropList(infoList, OnDropClick,
                UIManager.GetPanel<PanelFriend>().transform,
                UIManager.GetPanel<PanelFriend>().dropTarget.transform, new Vector2(0, 0), UIManager.Direction.Down, 145, 39, UIManager.DropListPattern.Ex);
        }
        else
        {
            OnOptionAction(strtype);
        }
    }
    /// <summary>
    /// Drop entries carry the same subtype strings as the button records, so only the subtype is
    /// forwarded.
    /// </summary>
    private void OnDropClick(ItemDropInfo item)
    {
        OnOptionAction(item.subtype);
    }

    /// <summary>
    /// Sends the action string together with the bound FriendInfo to PanelFriend.DoOption, then
    /// hides the panel's drop target, whichever path led here.
    /// </summary>
    private void OnOptionAction(string label)
    {
        var panel = UIManager.GetPanel<PanelFriend>();
        if(panel!=null)
        {
            panel.DoOption(label, m_friendInfo);
        }
        ExtendFuncHelper.TrySetActive(UIManager.GetPanel<PanelFriend>().dropTarget, false);
    }
    /// <summary>
    /// Binds one FriendInfo to the row; data of any other type becomes null and the first field
    /// access throws. The steps run in a fixed order. The last-login text is written before
    /// SetStateImg, which overwrites it with Online for online states. The rank widget is
    /// reactivated first so that a hide from an earlier apply or blacklist binding does not persist
    /// when the row is filled again.
    /// </summary>
    protected override void OnSetData(object data)
    {
        ExtendFuncHelper.TrySetActive(level.gameObject, true);
        var myFriendData = data as FriendInfo;
        m_friendInfo = myFriendData;
        m_lastLogintxt.text = TimeUtil.LastLoginString(myFriendData.m_data.logout_time);
        ExtendFuncHelper.SetSprite(image_headIcon, ResourceManager.LoadRoleIcon(myFriendData.m_data.icon, 0), "");
        // The frame image is shown only for a non-zero head_frame_id; its sprite comes from the
        // ConfigRoleIconBox line for that id.
        ExtendFuncHelper.TrySetActive(image_headFrame.gameObject, myFriendData.m_data.head_frame_id != 0);

        ConfigRoleIconBoxLine item = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(myFriendData.m_data.head_frame_id);
        ExtendFuncHelper.SetSprite(image_headFrame, ResourceManager.LoadSprite("Common2", item.Icon), "");

        // The VIP badge is shown only for a non-zero vip_level, but the level text is written
        // either way.
        ExtendFuncHelper.TrySetActive(m_vip, myFriendData.m_data.vip_level != 0);
        m_viplevel.text = myFriendData.m_data.vip_level.ToString();
        ExtendFuncHelper.SetSprite(image_armyIcon, ResourceManager.LoadArmyIcon(myFriendData.m_data.level), "");
        m_levelText.text = string.Format("Lv.{0}", myFriendData.m_data.level);
        m_nameText.text = Game.PlayerProxy.GetDisplayName(myFriendData.m_data.name, myFriendData.m_data.player_id);
        SetStateImg(myFriendData.m_data);
        
        // The family label appears only on Family rows, and the last-login text is hidden only on
        // Recent rows.
        if (m_friendInfo.tags == FriendTagsType.Family)
            ExtendFuncHelper.TrySetActive(m_familyTextTop.transform.parent.gameObject, true);
        else
            ExtendFuncHelper.TrySetActive(m_familyTextTop.transform.parent.gameObject, false);

        if (m_friendInfo.tags == FriendTagsType.Recent)
            ExtendFuncHelper.TrySetActive(m_lastLogintxt.gameObject, false);
        else
            ExtendFuncHelper.TrySetActive(m_lastLogintxt.gameObject, true);

        // The heroVip image is always hidden on friend rows.
        ExtendFuncHelper.TrySetActive(m_imgVip.gameObject, false);

        m_id = myFriendData.m_data.player_id;
        m_namestr = myFriendData.m_data.name;
        m_level = myFriendData.m_data.level;
        m_sex = myFriendData.m_data.sex;
        // A sex value of 0 loads the male sprite; any other value loads the female one.
        if (m_sex == 0)
        {
            ExtendFuncHelper.SetSprite(imgSex, ResourceManager.LoadSprite("Common", "male"), "");
        }
        else
        {
            ExtendFuncHelper.SetSprite(imgSex, ResourceManager.LoadSprite("Common", "female"), "");
        }

        // goArmyStat is hidden in both branches; m_isStyle only decides whether the description
        // block under bg/desc is shown.
        if (myFriendData.m_isStyle == true)
        {
            ExtendFuncHelper.TrySetActive(goImgDesc, false);
            ExtendFuncHelper.TrySetActive(goArmyStat, false);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(goImgDesc, true);
            ExtendFuncHelper.TrySetActive(goArmyStat, false);
        }

        // IsMaster 1 shows the tutor icon, 2 the student icon and 0 hides the mark. Any other
        // value leaves the image as the previous binding set it.
        if (myFriendData.IsMaster == 0)
        {
            ExtendFuncHelper.TrySetActive(image_imgMaster.gameObject, false);
        }
        else if (myFriendData.IsMaster == 1)
        {
            ExtendFuncHelper.TrySetActive(image_imgMaster.gameObject, true);
            ExtendFuncHelper.SetSprite(image_imgMaster, ResourceManager.LoadSprite("Common2", "masterIcon"), "");
        }
        else if (myFriendData.IsMaster == 2)
        {
            ExtendFuncHelper.TrySetActive(image_imgMaster.gameObject, true);
            ExtendFuncHelper.SetSprite(image_imgMaster, ResourceManager.LoadSprite("Common2", "student"), "");
        }

        //根据好友状态判断是否设置不同的显示方式
        if (myFriendData.m_des == 1)
        {
            //待申请好友
            ExtendFuncHelper.SetSprite(m_imgDesc, ResourceManager.LoadSprite("Common2", "applyTxt"), "");
            // Resizes the image to the sprite just loaded. For m_des values other than 1 and 2,
            // the description image keeps whatever sprite it already had.
            m_imgDesc.SetNativeSize();
            ExtendFuncHelper.TrySetActive(level.gameObject, false);
        }
        else if (myFriendData.m_des == 2)
        {
            //黑名单
            ExtendFuncHelper.SetSprite(m_imgDesc, ResourceManager.LoadSprite("Common2", "blackTxt"), "");
            m_imgDesc.SetNativeSize();
            ExtendFuncHelper.TrySetActive(level.gameObject, false);
        }
        // SetOption reads m_friendInfo, so it must run after the assignment at the top of this
        // method.
        SetOption();
        m_textRank.text = "Score:" + myFriendData.m_data.honor;
        // The honor score drives both the score text and the RankLevel display.
        level.Show(myFriendData.m_data.honor, false);
        optionRankLevel.SetNativeSize();

        // The gift button is greyed when MailManager reports that no gift can be sent to this
        // player, and it is shown only for players FriendModel counts as friends.
        Util.SetGoGrayShader(optionView, !MailManager.CanSendGift(myFriendData.m_data.player_id));
        ExtendFuncHelper.TrySetActive(optionView, FriendModel.IsFriend(myFriendData.m_data.player_id));
        // Chooses between the intimacy widget and the relationship widget. At most one of them is
        // visible, and either appears only for a player FriendModel counts as a friend.
        var idealInfo = FriendModel.GetFriendIdealInfo(myFriendData.m_data.player_id);
        if (idealInfo == null)
        {
            // With no record, intimacy is shown as 0 with the qinmi3 icon.
            ExtendFuncHelper.TrySetActive(m_relationObj, false);
            ExtendFuncHelper.TrySetActive(m_qinmiduObj,FriendModel.IsFriend(myFriendData.m_data.player_id));
            ExtendFuncHelper.SetSprite(m_qinmiduIcon, ResourceManager.LoadSprite("Common2", "qinmi3"), "");
            m_qinmiduValue.text = string.Format("{0}", 0);
        }
        else
        {
            if (!idealInfo.is_ideal_friend)
            {
                ExtendFuncHelper.TrySetActive(m_relationObj, false);
                ExtendFuncHelper.TrySetActive(m_qinmiduObj, FriendModel.IsFriend(myFriendData.m_data.player_id));
                // If last_update_time lags GetNowTimeStamp by at least 1296000, qinmi1 is used
                // whatever the value. Otherwise a value of 100 or more gives qinmi2 and anything
                // lower gives qinmi3. A value of 150 updated recently shows qinmi2; the same value
                // with a stale timestamp shows qinmi1.
                if ((TimeUtil.GetNowTimeStamp() - idealInfo.last_update_time) >= 1296000)
                    ExtendFuncHelper.SetSprite(m_qinmiduIcon, ResourceManager.LoadSprite("Common2", "qinmi1"), "");
                else if (idealInfo.value >= 100)
                    ExtendFuncHelper.SetSprite(m_qinmiduIcon, ResourceManager.LoadSprite("Common2", "qinmi2"), "");
                else
                    ExtendFuncHelper.SetSprite(m_qinmiduIcon, ResourceManager.LoadSprite("Common2", "qinmi3"), "");
                m_qinmiduValue.text = string.Format("{0}", idealInfo.value);
            }
            else
            {
                // For an ideal friend, the config line for the current value supplies the icon,
                // and the next line's value is the target shown after the slash. A value of 320
                // with a next line of 500 reads 320/500; with no next line, the target is
                // FriendModel.MAX_IDEAL_VALUE.
                var curItem = ConfigManager.GetConfig<ConfigCloseFriend>().GetCurrentLine(idealInfo.relation_id, idealInfo.value);
                var nextItem = ConfigManager.GetConfig<ConfigCloseFriend>().GetNextLine(idealInfo.relation_id, idealInfo.value);
                ExtendFuncHelper.TrySetActive(m_relationObj, FriendModel.IsFriend(myFriendData.m_data.player_id));
                ExtendFuncHelper.TrySetActive(m_qinmiduObj, false);
                ExtendFuncHelper.SetSprite(m_relationIcon, ResourceManager.LoadSprite("Icon",curItem.Icon),"");
                if(nextItem == null)
                    m_relationValue.text = string.Format("{0}/{1}", idealInfo.value, FriendModel.MAX_IDEAL_VALUE);
                else
                    m_relationValue.text = string.Format("{0}/{1}", idealInfo.value, nextItem.value);
            }
        }
    }

    /// <summary>
    /// Fills the three option buttons from the tag's list. Lists of up to three entries show each
    /// entry directly; longer lists show the first two and turn the third button into More.
    /// Recommend (3 entries) gives PM, View, Add. Apply (4 entries) gives Accept, Ignore, More.
    /// BlackList (2 entries) gives View and Remove and hides the third button.
    /// </summary>
    private void SetOption()
    {
        var list = m_DropListMap()[m_friendInfo.tags];
        if (list.Length >= 1)
            SetOption(m_imgOptionList[0], m_textOptionList[0], m_imageOptionEffFoodPoint[0], list[0].subtype, false);
        if (list.Length >= 2)
            SetOption(m_imgOptionList[1], m_textOptionList[1], m_imageOptionEffFoodPoint[1], list[1].subtype, false);
        if (list.Length >= 3)
        {
            if (list.Length == 3)
                SetOption(m_imgOptionList[2], m_textOptionList[2], m_imageOptionEffFoodPoint[2], list[2].subtype, false);
            else
                SetOption(m_imgOptionList[2], m_textOptionList[2], m_imageOptionEffFoodPoint[2], "",true);
        }
        else
            ExtendFuncHelper.TrySetActive(m_imgOptionList[2].gameObject, false);
    }

    private void SetOption(Image img, p_title_info itemData)
    {
        var lineData = ConfigManager.GetConfig<ConfigTitle>().GetLine(itemData.title);
    }

    /// <summary>
    /// Sets up one button. It attaches a DataRecord if the button has none and stores the string
    /// OnOpitonClick will read. With more set to true the button becomes More and records "Other".
    /// Otherwise the subtype is matched against the FriendDropST strings to set the label, and
    /// every branch uses the friendBtn sprite. A subtype outside these branches keeps the earlier
    /// sprite and label but still records the new string.
    /// </summary>
    private void SetOption(Image img, Text textLb, GameObject goImg, string strtype, bool more = false)
    {
        var record = ExtendFuncHelper.AddMissingComponent<DataRecord>(img.gameObject);
        if (more == true)
        {
            ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
            textLb.text = "More";
            record.data = new object[] { "Other" };
            ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
            ExtendFuncHelper.TrySetActive(goImg, false);
            
        }
        else
        {
            if (strtype == "PM")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                textLb.text = "Chat";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
                ExtendFuncHelper.TrySetActive(goImg, false);
            }
            else if (strtype == "Follow")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                textLb.text = "Follow";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
                ExtendFuncHelper.TrySetActive(goImg, false);
            }
            else if (strtype == "View")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                textLb.text = "View";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
                ExtendFuncHelper.TrySetActive(goImg, false);
            }
            else if (strtype == "Accept")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                textLb.text = "Accept";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
                ExtendFuncHelper.TrySetActive(goImg, false);
            }
            else if (strtype == "Ignore")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                textLb.text = "Ignore";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
                ExtendFuncHelper.TrySetActive(goImg, false);
            }
            else if (strtype == "Add")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                textLb.text = "Add";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
                ExtendFuncHelper.TrySetActive(goImg, false);
            }
            else if (strtype == "Remove")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                textLb.text = "Remove";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
                ExtendFuncHelper.TrySetActive(goImg, false);
            }
            else if (strtype == "Corps")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                // Corps hides the text and shows the child image in its place.
                textLb.text = "Corps";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, false);
                ExtendFuncHelper.TrySetActive(goImg, true);
            }
            else if (strtype == "Observe")
            {
                ExtendFuncHelper.SetSprite(img, ResourceManager.LoadSprite("Common2", "friendBtn"), "");
                textLb.text = "Observe";
                ExtendFuncHelper.TrySetActive(textLb.gameObject, true);
                ExtendFuncHelper.TrySetActive(goImg, false);
            }
            // Recorded for every subtype, whichever branch matched.
            record.data = new object[] { strtype };
        }

        // The button is resized to its sprite and activated, which undoes the hide SetOption
        // applies to the third button for short lists.
        img.SetNativeSize();
        ExtendFuncHelper.TrySetActive(img.gameObject, true);
    }

    private void OnViewClick(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        // Uses the player_id of the friend bound last.
        ItemDataManager.SendFriendGift(m_friendInfo.m_data.player_id);
    }

    /// <summary>
    /// Sets the status icon, online text, last-login text and background grey from
    /// FriendModel.GetState. In-room and in-rank each show their own icon, online hides the icon,
    /// and in-fight leaves it as it was. All four online states set both texts to Online and clear
    /// the grey. Offline hides the icon, writes the logout time into the online text, keeps the
    /// last-login text OnSetData wrote and greys the background. Any other state only resizes the
    /// icon. Uses widgets cached in Awake.
    /// </summary>
    public void SetStateImg(p_friend_data friendData)
    {
        var friendState = FriendModel.GetState(friendData);
        if (friendState == FRIEND_STATE.INROOM)
        {
            ExtendFuncHelper.SetSprite(m_icImgNew, ResourceManager.LoadSprite("Common2", "inroom"), "");
            ExtendFuncHelper.TrySetActive(m_icImgNew.gameObject, true);
            m_onlineTxt.text = "<Color=#00FF00>Online</Color>";
            m_lastLogintxt.text = "Online";
            Util.SetGoGrayShader( m_bg ,false);
        }
        else if (friendState == FRIEND_STATE.INRANK)
        {
            ExtendFuncHelper.SetSprite(m_icImgNew, ResourceManager.LoadSprite("Common2", "inrank"), "");
            ExtendFuncHelper.TrySetActive(m_icImgNew.gameObject, true);
            m_lastLogintxt.text = "Online";
            m_onlineTxt.text = "<Color=#00FF00>Online</Color>";
            Util.SetGoGrayShader( m_bg ,false);
        }
        else if(friendState == FRIEND_STATE.INFIGHT)
        {
            m_lastLogintxt.text = "Online";
            m_onlineTxt.text = "<Color=#00FF00>Online</Color>";
            Util.SetGoGrayShader( m_bg ,false);
        }
        else if (friendState == FRIEND_STATE.ONLINE)
        {
            ExtendFuncHelper.TrySetActive(m_icImgNew.gameObject, false);
            m_lastLogintxt.text = "Online";
            m_onlineTxt.text = "<Color=#00FF00>Online</Color>";
            Util.SetGoGrayShader( m_bg ,false);
        }
        else if (friendState == FRIEND_STATE.OFFLINE)
        {
            ExtendFuncHelper.TrySetActive(m_icImgNew.gameObject, false);
            m_onlineTxt.text = TimeUtil.LastLoginString(friendData.logout_time);
            Util.SetGoGrayShader( m_bg ,true);
        }
        m_icImgNew.SetNativeSize();
    }
}
