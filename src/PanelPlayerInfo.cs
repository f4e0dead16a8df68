/*
 * Shows a profile panel for one player, built from the toc_player_view_player record passed as the
 * first show parameter. Init caches widgets by fixed paths under the prefab root, and InitEvent
 * wires the buttons, the tab bar, the relation and name events, and the signature input. OnShow
 * stores the record in m_vo, asks the server for that player's zone info, fills the header,
 * applies UpdateState and selects the first tab. Tab, chat, blacklist and zone-info handling all
 * read m_vo, so they depend on OnShow having set it. Whether the record's id is the local player's
 * decides between edit controls (rename, change icon, signature input) and social buttons (chat,
 * focus, blacklist).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PanelPlayerInfo : BasePanel
{
    /// <summary>
    /// Record of the player being shown. It is set in OnShow and read by the tab, chat, blacklist,
    /// relation and zone-info handlers.
    /// </summary>
    private toc_player_view_player m_vo;

    /// <summary>
    /// Holds the tabs "pvp" and "pve", which are added with no panel, so a tab switch only runs
    /// OnTabChange to refill the rows shared by both modes.
    /// </summary>
    private Tabbar m_tabbar;

    /// <summary>
    /// Parent of the chat, focus, unfocus and blacklist buttons; UpdateState hides it as a whole
    /// when the profile is the local player's.
    /// </summary>
    private GameObject m_goBtns;
    private Button m_btnChat;
    private Button m_btnFocus;
    private Button m_btnUnfocus;
    private Button m_btnAddBlack;
    private Button m_btnRename;
    private Button m_btnChangeIcon;

    //头像部分
    private Image m_imgHead;
    private Text m_txtMsg;
    private InputFieldFix m_inputMsg;
    private Text m_txtName;
    private Image m_imgSex;
    private Text m_txtRoleId;
    private Text m_txtFocus;
    private Text m_txtFans;

    //排位
    private Image m_imgRank;
    /// <summary>
    /// Every direct child of the rank row that is named "star", kept in child order; OnTabChange
    /// lights them by index.
    /// </summary>
    private List<Image> m_imgRankStars;
    private Text m_txtRank;
    private Text m_txtRankValue;

    //统计
    private Text m_txtGoldMvp;
    private Text m_txtSilverMvp;
    private Text m_txtHeadShot;
    private Text m_txtTotalWin;
    private Text m_txtMultiKill;
    private Text m_txtBattleTime;
    private Text m_txtDoutbleHits;
    //pve统计
    private Text m_txtMaxKill;
    private Text m_txtBossKill;

    public PanelPlayerInfo()
    {
        SetPanelPrefabPath("UI/PlayerInfo/PanelPlayerInfo");
        AddPreLoadRes("UI/PlayerInfo/PanelPlayerInfo", EResType.UI);
    }

    /// <summary>
    /// Each path must match the prefab hierarchy, because a missing node makes Find return null and
    /// the chained call then throws.
    /// </summary>
    public override void Init()
    {
        m_tabbar = m_tran.Find("tabbar").gameObject.AddComponent<Tabbar>();
        m_tabbar.AddTab("pvp", (BasePanel)null);
        m_tabbar.AddTab("pve", (BasePanel)null);

        m_goBtns = m_tran.Find("btns").gameObject;
        m_btnChat = m_tran.Find("btns/btnChat").GetComponent<Button>();
        m_btnFocus = m_tran.Find("btns/btnFocus").GetComponent<Button>();
        m_btnUnfocus = m_tran.Find("btns/btnUnfocus").GetComponent<Button>();
        m_btnAddBlack = m_tran.Find("btns/btnAddBlack").GetComponent<Button>();
        m_btnRename = m_tran.Find("playerInfo/name/btns/btnRename").GetComponent<Button>();
        m_btnChangeIcon = m_tran.Find("playerInfo/name/btns/btnChangeIcon").GetComponent<Button>();

        m_imgHead = m_tran.Find("playerInfo/headframe/icon").GetComponent<Image>();
        m_txtMsg  = m_tran.Find("playerInfo/txtMsg").GetComponent<Text>();
        // The signature input gets an InputFieldFix component added here rather than fetched, and
        // its onEndEdit is hooked in InitEvent.
        m_inputMsg = m_tran.Find("playerInfo/inputMsg").gameObject.AddComponent<InputFieldFix>();
        m_txtName = m_tran.Find("playerInfo/name/txtName").GetComponent<Text>();
        m_imgSex  = m_tran.Find("playerInfo/name/imgSex").GetComponent<Image>();
        m_txtRoleId = m_tran.Find("playerInfo/txtRoleId").GetComponent<Text>();
        m_txtFocus = m_tran.Find("playerInfo/focus/Text").GetComponent<Text>();
        m_txtFans = m_tran.Find("playerInfo/fans/Text").GetComponent<Text>();

        m_imgRank = m_tran.Find("modeInfo/propList/rank/Image").GetComponent<Image>();
        m_imgRankStars = new List<Image>();
        // Enumerating a Transform visits only its direct children, so only star images sitting
        // directly under the rank node are collected.
        foreach(Transform tran in m_tran.Find("modeInfo/propList/rank"))
        {
            if(tran.name == "star")
            {
                m_imgRankStars.Add(tran.GetComponent<Image>());
            }
        }
        m_txtRank = m_tran.Find("modeInfo/propList/rank/value").GetComponent<Text>();
        m_txtRankValue  = m_tran.Find("modeInfo/propList/rankValue/value").GetComponent<Text>();

        m_txtGoldMvp = m_tran.Find("modeInfo/propList/goldmvp/value").GetComponent<Text>();
        m_txtSilverMvp = m_tran.Find("modeInfo/propList/silvermvp/value").GetComponent<Text>();
        m_txtHeadShot = m_tran.Find("modeInfo/propList/headShot/value").GetComponent<Text>();
        m_txtTotalWin = m_tran.Find("modeInfo/propList/totalWin/value").GetComponent<Text>();
        m_txtMultiKill = m_tran.Find("modeInfo/propList/multiKill/value").GetComponent<Text>();
        m_txtBattleTime = m_tran.Find("modeInfo/propList/battleTime/value").GetComponent<Text>();
        m_txtDoutbleHits = m_tran.Find("modeInfo/propList/doutbleHits/value").GetComponent<Text>();
        m_txtMaxKill = m_tran.Find("modeInfo/propList/maxKill/value").GetComponent<Text>();
        m_txtBossKill = m_tran.Find("modeInfo/propList/bossKill/value").GetComponent<Text>();
    }


    public override void InitEvent()
    {
        m_tabbar.onTabChange += OnTabChange;
        m_tran.Find("btnClose").OnPointerClick((o, e) => { HidePanel(); });
        m_btnChangeIcon.OnPointerClick((o, e) => { UIManager.PopPanel<PanelChangeRoleIcon>(); });

        m_btnRename.OnPointerClick(OnBtnRenameClick);
        m_btnChat.OnPointerClick((target, eventData) =>
        {
            //用户名,roleid,性别,头像
            ChatMsgTips tip = new ChatMsgTips();
            // The private chat target is built from m_vo's id, name, sex and icon, with m_isFriend
            // always passed as false.
            tip.m_rcd = new 졶.젘 { m_iPlayerId = m_vo.id, m_strName = m_vo.name, m_iSex = m_vo.sex, m_iHead = m_vo.icon, m_isFriend = false };
            tip.m_eChannel = CHAT_CHANNEL.CC_PRIVATE;
            UIManager.PopChatPanel<PanelChatSmall>(new object[] { tip }, false, this);
        });
        m_btnAddBlack.OnPointerClick((target, eventData) =>
        {
            // This handler does not hide the button itself; UpdateState, rerun on
            // ui_relation_data_change, sets its visibility from FriendModel.InBlackList.
            FriendModel.AddBlackList(m_vo.id);
        });

        AddEventListener("ui_relation_data_change", OnRelationDataChange);
        // Takes the name from the local player's data rather than from m_vo.
        AddEventListener("mainplayer_info_change", () =>
        {
            m_txtName.text = MyPlayerManager.Player.name;
        });
        // Every finished edit sends the filtered text to the server as the new signature.
        m_inputMsg.onEndEdit += InputMsgOnOnEndEdit;
    }

    /// <summary>
    /// Hides the four mode-specific rows first and then shows only those of the chosen tab, so a
    /// name other than pvp or pve leaves all four hidden and the shared stat rows unchanged.
    /// </summary>
    private void OnTabChange(string s)
    {
        //只要切换了Tab就隐藏
        m_tran.Find("modeInfo/propList/rank").gameObject.TrySetActive(false);
        m_tran.Find("modeInfo/propList/rankValue").gameObject.TrySetActive(false);
        m_tran.Find("modeInfo/propList/maxKill").gameObject.TrySetActive(false);
        m_tran.Find("modeInfo/propList/bossKill").gameObject.TrySetActive(false);

        if (s == "pvp")
        {
            m_tran.Find("modeInfo/propList/rank").gameObject.TrySetActive(true);
            m_tran.Find("modeInfo/propList/rankValue").gameObject.TrySetActive(true);

            // Looks up the rank title for the honor score. A null title gives no rank sprite, an
            // empty name and no lit stars.
            TDScoreTitle scoreTitle = ConfigManager.GetConfig<ConfigScoreTitle>().GetTitle(m_vo.honor);
            // The sprite name is "scoreRank" followed by the title's range, so a range of 3 loads
            // "scoreRank3".
            m_imgRank.SetSprite(scoreTitle == null?  null : ResourceManager.LoadSprite("Common2", "scoreRank" + scoreTitle.range));
            m_txtRank.text = scoreTitle == null ? "" : scoreTitle.Name;
            int star = scoreTitle == null ? 0 : scoreTitle.Star;
            int maxstart = scoreTitle == null ? 0 : scoreTitle.MaxStar;
            // With five star images, Star 2 and MaxStar 4, indexes 0 and 1 get star2, indexes 2
            // and 3 get star1, and index 4 is hidden.
            for(int i=0;i< m_imgRankStars.Count; ++i)
            {
                Image m_imgRankStar = m_imgRankStars[i];
                if (i < star)
                {
                    m_imgRankStar.gameObject.TrySetActive(true);
                    m_imgRankStar.SetSprite(ResourceManager.LoadSprite("Common2", "star2"));
                }
                else if (i < maxstart)
                {
                    m_imgRankStar.gameObject.TrySetActive(true);
                    m_imgRankStar.SetSprite(ResourceManager.LoadSprite("Common2", "star1"));
                }
                else
                {
                    m_imgRankStar.gameObject.TrySetActive(false);
                }
            }
            m_txtRankValue.text = m_vo.honor.ToString();
            // The shared stat rows show the PvP block of the record.
            UpdateFightStat(m_vo.fight_stat_pvp);
        }
        else if (s == "pve")
        {
            m_tran.Find("modeInfo/propList/maxKill").gameObject.TrySetActive(true);
            m_tran.Find("modeInfo/propList/bossKill").gameObject.TrySetActive(true);
            m_txtBossKill.text = m_vo.boss_kill_cnt.ToString();
            m_txtMaxKill.text = m_vo.max_kill.ToString();
            // The same shared rows are refilled with the PvE block, next to the boss-kill and
            // max-kill rows.
            UpdateFightStat(m_vo.fight_stat_pve);
        }
    }

    /// <summary>
    /// Opens the rename panel if the depot holds any RENAMECARD item whose config has the rename
    /// subtype and use type rename_role; otherwise opens the buy panel for the mall line of the
    /// first rename-subtype item in the item config.
    /// </summary>
    private void OnBtnRenameClick(GameObject target, PointerEventData eventData)
    {
        foreach (var item in ItemDataManager.GetDepotItemsByType("ITEMS", "RENAMECARD"))
        {
            var itemCfg = ItemDataManager.GetItem(item.item_id);
            if (itemCfg.SubType == ConfigItemLine.SUBTYPE_RENAME && itemCfg.UseType == "rename_role")
            {
                UIManager.PopPanel<PanelRename>();
                return;
            }
        }
        // Takes element zero of the rename-subtype list, so the item config must contain at least
        // one such item.
        var time_card = ConfigManager.GetConfig<ConfigMall>().GetMallLine(ConfigManager.GetConfig<ConfigItemOther>().GetItemListBySubType(ConfigItemLine.SUBTYPE_RENAME)[0].ID);
        UIManager.PopPanel<PanelBuyItem>(new object[] { time_card });
    }

    private void OnRelationDataChange()
    {
        // Skips the refresh until OnShow has supplied a record.
        if (m_vo != null) UpdateState(m_vo);
    }

    /// <summary>
    /// Sends one zone entry with key "description", holding the text after it passes through the
    /// word filter.
    /// </summary>
    private void InputMsgOnOnEndEdit(string s)
    {
        s = Common.WordFilter.ReplaceWord(s);
        tos_player_edit_zone proto = new tos_player_edit_zone
        {
            p_zone_info = new p_zone_info_item[] { new p_zone_info_item() }
        };
        proto.p_zone_info[0].key   = "description";
        proto.p_zone_info[0].value = s;
        NetManager.Send(proto);
    }

    /// <summary>
    /// With no parameter, m_vo keeps the record from the previous show; a parameter that is not a
    /// toc_player_view_player sets m_vo to null, which stops the relation handler from refreshing.
    /// </summary>
    public override void OnShow()
    {
        if (!HasParams(1))
        {
            return;
        }

        toc_player_view_player vo = m_params[0] as toc_player_view_player;
        m_vo = vo;
        if (vo == null)
        {
            return;
        }


        //获取玩家签名
        NetManager.Send(new tos_player_get_zone_info{owner_id = vo.id});

        //面板界面初始化
        m_imgHead.SetSprite(ResourceManager.LoadRoleIcon(vo.icon, 0));
        m_imgHead.SetNativeSize();

        m_txtName.text = vo.name;
        m_imgSex.SetSprite(ResourceManager.LoadSprite("Common2", vo.sex == 0 ? "sexMale" : "sexFemale"));
        m_txtRoleId.text = "ID:" + vo.id;

        UpdateState(vo);
        // Selects the first tab, pvp, after UpdateState has set the button states.
        m_tabbar.ShowTab(0, null, false);
    }

    /// <summary>
    /// Fills the stat rows shared by both tabs, with battle_time formatted by TimeUtil.
    /// </summary>
    void UpdateFightStat(toc_player_view_player.FightStatdata data)
    {
        m_txtGoldMvp.text = data.gold_mvp.ToString();
        m_txtSilverMvp.text = data.silver_mvp.ToString();
        m_txtHeadShot.text = data.headshoot.ToString();
        m_txtTotalWin.text = data.win_cnt.ToString();
        m_txtMultiKill.text = data.max_multi_kill.ToString();
        m_txtDoutbleHits.text = data.max_double_hits.ToString();
        m_txtBattleTime.text = TimeUtil.GetTimeSpanString(data.battle_time);
    }

    /// <summary>
    /// Switches between self view and other view by comparing the record's id with the local player
    /// id. The signature text is cleared here and filled later by the zone-info reply.
    /// </summary>
    private void UpdateState(toc_player_view_player vo)
    {
        if (vo.id == MyPlayerManager.playerId)
        {
            m_goBtns.gameObject.TrySetActive(false);

            m_txtMsg.gameObject.TrySetActive(false);
            m_btnRename.gameObject.TrySetActive(true);
            m_btnChangeIcon.gameObject.TrySetActive(true);
            m_inputMsg.gameObject.TrySetActive(true);

            //显示个性签名输入框
            m_inputMsg.text = "";
        }
        else
        {
            // Unfocus is shown exactly when the focus button is not active, so the two never show
            // together; this line leaves the focus button itself unchanged.
            m_btnUnfocus.gameObject.TrySetActive(!m_btnFocus.gameObject.activeSelf);
            m_btnAddBlack.gameObject.TrySetActive(!FriendModel.InBlackList(vo.id));
            m_goBtns.gameObject.TrySetActive(true);

            m_txtMsg.gameObject.TrySetActive(true);
            m_btnRename.gameObject.TrySetActive(false);
            m_btnChangeIcon.gameObject.TrySetActive(false);
            m_inputMsg.gameObject.TrySetActive(false);

            //显示个性签名显示框
            m_txtMsg.text = "";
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

    /// <summary>
    /// Reloads the head image from the local player's icon, whoever's record is shown; the null
    /// check covers calls made before Init.
    /// </summary>
    void Toc_player_set_icon(toc_player_set_icon data)
    {
        if (m_imgHead != null)
        {
            m_imgHead.SetSprite(ResourceManager.LoadRoleIcon(MyPlayerManager.Player.icon,0));
        }
    }

    /// <summary>
    /// Uses only the first "description" entry, and chooses the editable input or the read-only
    /// text by whether m_vo is the local player, so m_vo must be set before this runs.
    /// </summary>
    void Toc_player_get_zone_info(toc_player_get_zone_info data)
    {
        for (int i = 0; i < data.p_zone_info.Length; i++)
        {
            if (data.p_zone_info[i].key == "description")
            {
                if (m_vo.id == MyPlayerManager.playerId)
                {
                    //显示个性签名输入框
                    m_txtMsg.gameObject.TrySetActive(false);
                    m_inputMsg.gameObject.TrySetActive(true);

                    m_inputMsg.text = data.p_zone_info[i].value;
                }
                else
                {
                    //显示个性签名显示框
                    m_txtMsg.gameObject.TrySetActive(true);
                    m_inputMsg.gameObject.TrySetActive(false);

                    m_txtMsg.text = data.p_zone_info[i].value;
                }
                
                break;
            }
        }

    }
}
