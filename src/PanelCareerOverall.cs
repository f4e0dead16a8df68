/*
 * Shows a player's career panel: profile header, medals, ranked honor, and per-mode battle
 * statistics with a max, an average and a total for each stat. OnShow either takes career data
 * passed as its first parameter or sends a request for the local role, and both paths end in
 * UpdateView, which rebuilds the mode dropdown and fills every text from m_protoData. The chosen
 * mode is kept in dropMode and m_dropDownIndex, and changing it re-runs UpdateView on the stored
 * data without a new request. A separate chat-ban query sets bantimestamp, which Update turns into
 * a countdown every frame while also toggling the rename button. Methods taking toc_ messages
 * refresh parts of the view from the data they carry.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;

class PanelCareerOverall:BasePanel
{
    #region 引用
    private Image m_roleIcon;
    private Image m_imgRename;
    private Text m_roleName;
    private Text m_roleLv;
    private Text m_roleId;
    private Text m_goldMedelCnt;
    private Text m_silverMedelCnt;
    private Text m_bronzeMedelCnt;
    private Text m_credit;
    private Text m_creditMax;
    private Text m_masterLevel;
    private Text m_masterPoint;
    private RankLevel m_creditRankLevel;
    private RankLevel m_creditMaxRankLevel;
    private Text m_winCnt;
    private Text m_playTime;
    private Text m_fightTimes;
    private Text m_heroNum;
    private Text m_skinNum;
    private Text m_zanNum;

    private Text m_corps_name;

    private Text m_maxKill;
    private Text m_maxLastHit;
    private Text m_maxTargetKill;
    private Text m_maxTargetTime;
    private Text m_maxDmg;
    private Text m_maxHeal;
    private Text m_maxMvp;
    private Text m_maxSingleKill;

    private Text m_avgKill;
    private Text m_avgLastHit;
    private Text m_avgTargetKill;
    private Text m_avgTargetTime;
    private Text m_avgDmg;
    private Text m_avgHeal;
    private Text m_avgMvp;
    private Text m_avgSingleKill;

    private Text m_totalKill;
    private Text m_totalLastHit;
    private Text m_totalTargetKill;
    private Text m_totalTargetTime;
    private Text m_totalDmg;
    private Text m_totalHeal;
    private Text m_totalMvp;
    private Text m_totalSingleKill;

    private Slider m_expSlider;
    /// <summary>
    /// Id of the player on display; OnShow sets it, and comparing it with PlayerSystem.roleId
    /// decides whether own-profile features (rename, icon change) are on and whether the add-friend
    /// button is hidden.
    /// </summary>
    public long playerId;
    private Dropdown m_matchType;
    /// <summary>
    /// Rebuilt in each UpdateView in the same order as the dropdown options, so the index
    /// OnChangeMatchType receives can index it directly.
    /// </summary>
    private List<Dropdown.OptionData> matchTypeOpts;
    /// <summary>
    /// Last dropdown index; UpdateView uses it as an index into the unfiltered career_data array
    /// for its starting entry, and OnHide resets it to 0.
    /// </summary>
    private int m_dropDownIndex;
    /// <summary>
    /// Display name of the selected mode, compared against GetModeName output in UpdateView to
    /// re-find the selection after the options are rebuilt.
    /// </summary>
    private string dropMode;
    /// <summary>
    /// Latest career data; UpdateView reads every field from it and UNban takes the player's id and
    /// name from it, so both need it set first.
    /// </summary>
    private toc_player_view_career_data m_protoData;
    /// <summary>
    /// Random ids shown for players whose player_id is -1, keyed by name so the same name shows the
    /// same number on every refresh while this panel object lives.
    /// </summary>
    Dictionary<string, int> m_aiPlayerIdDic = new Dictionary<string, int>();
    private Image m_imgBound;
    public GameObject m_vip;
    public Text m_viplevel;
    #endregion

    public PanelCareerOverall()
    {
        SetPanelPrefabPath("PlayerInfo");
    }

    /// <summary>
    /// Each lookup is a path relative to m_tran; if a node is renamed in the prefab, Find returns
    /// null and the GetComponent call on it throws.
    /// </summary>
    public override void Init()
    {
        m_roleIcon = m_tran.Find("Left/Overall/Icon").GetComponent<Image>();
        m_imgBound = m_tran.Find("Left/Overall/Icon/bound").GetComponent<Image>();
        m_vip = m_tran.Find("Left/Overall/Icon/vip").gameObject;
        m_viplevel = m_tran.Find("Left/Overall/Icon/vip/Text").GetComponent<Text>();
        m_imgRename = m_tran.Find("Left/Overall/btnRename").GetComponent<Image>(); 
        m_roleName = m_tran.Find("Left/Overall/Name").GetComponent<Text>();
        m_roleLv = m_tran.Find("Left/Overall/Level").GetComponent<Text>();
        m_masterLevel = m_tran.Find("Left/Bg_MasterLevel/Text").GetComponent<Text>();
        m_masterPoint = m_tran.Find("Left/Bg_MasterPoint/Text").GetComponent<Text>();
        m_roleId = m_tran.Find("Left/Overall/Id/Text").GetComponent<Text>();
        m_goldMedelCnt = m_tran.Find("Left/Overall/Medals/Gold/Text").GetComponent<Text>();
        m_silverMedelCnt = m_tran.Find("Left/Overall/Medals/Silver/Text").GetComponent<Text>();
        m_bronzeMedelCnt = m_tran.Find("Left/Overall/Medals/Bronze/Text").GetComponent<Text>();
        m_credit = m_tran.Find("Left/Stat/ItemCredit/Val").GetComponent<Text>();
        // RankLevel is attached with AddComponent rather than looked up, so the prefab needs no
        // RankLevel on these nodes.
        m_creditRankLevel = m_tran.Find("Left/Stat/ItemCredit/rankLevel").gameObject.AddComponent<RankLevel>();
        m_creditMax = m_tran.Find("Left/Stat/ItemMaxCredit/Val").GetComponent<Text>();
        m_creditMaxRankLevel = m_tran.Find("Left/Stat/ItemMaxCredit/rankLevel").gameObject.AddComponent<RankLevel>();
        m_winCnt = m_tran.Find("Left/Stat/ItemWin/Val").GetComponent<Text>();
        m_playTime = m_tran.Find("Left/Stat/ItemGameTime/Val").GetComponent<Text>();
        m_fightTimes = m_tran.Find("Left/Stat/ItemFightTimes/Val").GetComponent<Text>();
        m_heroNum = m_tran.Find("Left/Stat/ItemHeroNum/Val").GetComponent<Text>();
        m_skinNum = m_tran.Find("Left/Stat/ItemSkinNum/Val").GetComponent<Text>();
        m_zanNum = m_tran.Find("Left/Stat/ItemZanNum/Val").GetComponent<Text>();
        m_corps_name = m_tran.Find("Left/corps_name").GetComponent<Text>();
        m_maxKill = m_tran.Find("Right/Stat/ItemStatKill/Val").GetComponent<Text>();
        m_maxLastHit = m_tran.Find("Right/Stat/ItemStatLastHit/Val").GetComponent<Text>();
        m_maxTargetKill = m_tran.Find("Right/Stat/ItemStatTargetKill/Val").GetComponent<Text>();
        m_maxTargetTime = m_tran.Find("Right/Stat/ItemStatTargetTime/Val").GetComponent<Text>();
        m_maxDmg = m_tran.Find("Right/Stat/ItemStatDmg/Val").GetComponent<Text>();
        m_maxHeal = m_tran.Find("Right/Stat/ItemStatHeal/Val").GetComponent<Text>();
        m_maxMvp = m_tran.Find("Right/Stat/ItemStatMvp/Val").GetComponent<Text>();
        m_maxSingleKill = m_tran.Find("Right/Stat/ItemStatSingleKill/Val").GetComponent<Text>();

        m_avgKill = m_tran.Find("Right/Stat/ItemStatKill/Avg/Val").GetComponent<Text>();
        m_avgLastHit = m_tran.Find("Right/Stat/ItemStatLastHit/Avg/Val").GetComponent<Text>();
        m_avgTargetKill = m_tran.Find("Right/Stat/ItemStatTargetKill/Avg/Val").GetComponent<Text>();
        m_avgTargetTime = m_tran.Find("Right/Stat/ItemStatTargetTime/Avg/Val").GetComponent<Text>();
        m_avgDmg = m_tran.Find("Right/Stat/ItemStatDmg/Avg/Val").GetComponent<Text>();
        m_avgHeal = m_tran.Find("Right/Stat/ItemStatHeal/Avg/Val").GetComponent<Text>();
        m_avgMvp = m_tran.Find("Right/Stat/ItemStatMvp/Avg/Val").GetComponent<Text>();
        m_avgSingleKill = m_tran.Find("Right/Stat/ItemStatSingleKill/Avg/Val").GetComponent<Text>();

        m_totalKill = m_tran.Find("Right/Stat/ItemStatKill/Total/Val").GetComponent<Text>();
        m_totalLastHit = m_tran.Find("Right/Stat/ItemStatLastHit/Total/Val").GetComponent<Text>();
        m_totalTargetKill = m_tran.Find("Right/Stat/ItemStatTargetKill/Total/Val").GetComponent<Text>();
        m_totalTargetTime = m_tran.Find("Right/Stat/ItemStatTargetTime/Total/Val").GetComponent<Text>();
        m_totalDmg = m_tran.Find("Right/Stat/ItemStatDmg/Total/Val").GetComponent<Text>();
        m_totalHeal = m_tran.Find("Right/Stat/ItemStatHeal/Total/Val").GetComponent<Text>();
        m_totalMvp = m_tran.Find("Right/Stat/ItemStatMvp/Total/Val").GetComponent<Text>();
        m_totalSingleKill = m_tran.Find("Right/Stat/ItemStatSingleKill/Total/Val").GetComponent<Text>();

        m_expSlider = m_tran.Find("Left/Overall/ExpSlider").GetComponent<Slider>();
        // Makes the first display select the quick-fight entry when career data contains one.
        dropMode = "Quick Start";
        m_matchType = m_tran.Find("Right/Mode").GetComponent<Dropdown>();
        btnAddFriend = m_tran.Find("AddFriend").gameObject;
        m_banGo = m_tran.Find("Left/BanGo").gameObject;
        m_banTime = m_tran.Find("Left/BanGo/time").GetComponent<Text>();
    }
    /// <summary>
    /// A null or empty name shows the placeholder text instead of a blank label.
    /// </summary>
    internal void UpdateCorps(string corpsName)
    {
        if (string.IsNullOrEmpty(corpsName))
        {
            m_corps_name.text = "Haven't joined any corps";
        }
        else
        {
            m_corps_name.text = corpsName;
        }
    }
    public override void InitEvent()
    {
        // The name is refreshed only when the panel is showing the local role, since the event
        // carries the local player's data.
        AddEventListener("mainplayer_info_change", () => { if (playerId == PlayerSystem.roleId) m_roleName.text = PlayerSystem.roleData.name; });
        AddEventListener("ui_update_ban_time", UpdateBan);
        // UpdateView removes and re-adds this listener around its own value change, so a
        // programmatic selection does not loop back here.
        m_matchType.onValueChanged.AddListener(OnChangeMatchType);
        UGUIClickHandler.Get(m_roleIcon.gameObject).onPointerClick = delegate (GameObject g, PointerEventData e)
        {
            UIManager.PopPanel<PanelChangeRoleIcon>();
        };
        UGUIClickHandler.Get(m_imgRename.gameObject).onPointerClick = OnClickRename;

        UGUIClickHandler.Get(btnAddFriend).onPointerClick = (x, y) => { AddFriend(playerId); };
        UGUIClickHandler.Get(m_matchType.gameObject).onPointerClick = (x, y) => { };
        UGUIClickHandler.Get(m_tran.Find("Left/BanGo/Button").gameObject).onPointerClick = (x, y) => { UNban(); };
    }
    void UNban()
    {
        // Passes the shown player's id and name from m_protoData to the unban panel.
        UIManager.PopPanel<PanelUnBanChat>(new object[] { m_protoData.player_id, m_protoData.name }, true, null, false, LayerType.Laba);
    }

    /// <summary>
    /// Opens the rename panel on the first depot rename card whose config has the rename subtype
    /// and the "rename_role" use type; if none matches, shows a tip instead.
    /// </summary>
    private void OnClickRename(GameObject target, PointerEventData eventData)
    {
        List<p_item> renames = new List<p_item>(ItemDataManager.GetDepotItemsByType("ITEMS", "RENAMECARD"));
        foreach (var item in renames)
        {
            ConfigItemLine itemLine=ItemDataManager.GetItem(item.item_id);
            if (itemLine.SubType == ConfigItemLine.SUBTYPE_RENAME && itemLine.UseType == "rename_role")
            {
                UIManager.PopPanel<PanelRename>();
                return;
            }
        }
        TipsManager.Instance.showTips("You don't have any rename card");
    }
    /// <summary>
    /// Same test as OnClickRename, but only reports the result; Update calls it every frame, so the
    /// depot scan runs once per frame.
    /// </summary>
    bool isHasRenameCard() 
    {
        List<p_item> renames = new List<p_item>(ItemDataManager.GetDepotItemsByType("ITEMS", "RENAMECARD"));
        foreach (var item in renames)
        {
            ConfigItemLine itemLine = ItemDataManager.GetItem(item.item_id);
            if (itemLine.SubType == ConfigItemLine.SUBTYPE_RENAME && itemLine.UseType == "rename_role")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stores the option's display name so that UpdateView, after clearing and rebuilding the
    /// options, selects the same mode again.
    /// </summary>
    private void OnChangeMatchType(int i)
    {
        Logger.Log("change match type:{0}", i);
        m_dropDownIndex = i;
        dropMode = matchTypeOpts[i].text;
        UpdateView();
    }

    /// <summary>
    /// With a passed toc_player_view_career_data the view fills at once; otherwise it fills when
    /// Toc_player_view_career_data receives the reply to ReqCareerInfo.
    /// </summary>
    public override void OnShow()
    {
        playerId = 0;
        if (HasParams(1))
        {
            m_protoData = this.m_params[0] as toc_player_view_career_data;
            playerId=m_protoData.player_id;
            UpdateView();
        }
        else
        {
            playerId = PlayerSystem.roleId;
            ReqCareerInfo(playerId);
        }
        
        // Add-friend is shown only for another player who is not already a friend, and the icon
        // click is enabled only on one's own profile.
        btnAddFriend.TrySetActive(!FriendModel.IsFriend(playerId) && (playerId != PlayerSystem.roleId));
        UGUIClickHandler.Get(m_roleIcon.gameObject).enabled = playerId == PlayerSystem.roleId;
        NetLayer.Send(new tos_player_hero_degree());
        // Asks for the shown player's ban data; the reply sets bantimestamp for the countdown in
        // Update.
        NetLayer.Send(new tos_player_query_ban_chat_data() { player_id = playerId });
    }
    /// <summary>
    /// Both branches store the timestamp; the sign of the difference only sets the first
    /// visibility, and UpdateBanTime re-checks it every frame after that.
    /// </summary>
    private void Toc_player_query_ban_chat_data(toc_player_query_ban_chat_data data)
    {
        long time = data.ban_timestamp - TimeUtil.GetNowTimeStamp();
        if (time > 0)
        {
            m_banGo.TrySetActive(true);
            bantimestamp = (int)data.ban_timestamp;
        }
        else
        {
            m_banGo.TrySetActive(false);
            bantimestamp = (int)data.ban_timestamp;
        }

    }
    public void AddFriend(long id)
    {
        FriendModel.AddFriend(id);
    }

    public override void OnHide()
    {
        // dropMode is not reset here, so the next showing still selects the last mode by name when
        // it exists.
        m_dropDownIndex = 0;
    }

    public override void OnBack()
    {
    }

    public override void OnDestroy()
    {
    }

    public  override void Update()
    {
        // The rename button appears only on one's own profile and only while a matching rename
        // card is in the depot.
        m_imgRename.gameObject.TrySetActive(isHasRenameCard()&&playerId==PlayerSystem.roleId);

        UpdateBanTime();
    }
    /// <summary>
    /// Remaining seconds are turned into minutes rounded up: num = 61 gives 61/60 ≈ 1.02, so Ceil
    /// yields 2 and "2min(s)" is shown; zero or negative hides the block.
    /// </summary>
    void UpdateBanTime() {
        int num = bantimestamp - TimeUtil.GetNowTimeStamp();
        if (num > 0)
        {
            m_banGo.TrySetActive(true);
            int m = (int)Mathf.Ceil((float)num /60);
            m_banTime.text = string.Format("<color=white>{0}</color>min(s)", m);
        }
        else
        {
            m_banGo.TrySetActive(false);
        }
    }
    public void ReqCareerInfo(long playerId)
    {
        NetLayer.Send(new tos_player_view_career_data() { player_id = playerId });
    }

    /// <summary>
    /// Stores the reply so that later dropdown changes can redraw without another request.
    /// </summary>
    void Toc_player_view_career_data(toc_player_view_career_data data)
    {
        m_protoData = data;
        UpdateView();
    }

    void UpdateView()
    {
        p_view_career_data[] career_data = m_protoData.view_career_data;
        //基本信息
        m_roleIcon.SetSprite(ResourceManager.LoadRoleIcon(m_protoData.icon));
        // The frame image is visible only for a nonzero head_frame_id.
        m_imgBound.gameObject.TrySetActive(m_protoData.head_frame_id != 0);
        ConfigRoleIconBoxLine bl = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(m_protoData.head_frame_id);
        m_imgBound.SetSprite(ResourceManager.LoadSprite("Common2", bl.Icon));

        m_vip.TrySetActive(m_protoData.vip_level != 0);
        m_viplevel.text = m_protoData.vip_level.ToString();

        m_roleName.text = m_protoData.name;
        m_roleLv.text = "Level" + m_protoData.level;
        // A player_id of -1 gets a random display id from 0 to 99999 (the int Range excludes its
        // upper bound), cached by name.
        if (m_protoData.player_id != -1)
            m_roleId.text = m_protoData.player_id.ToString();
        else
        {
            if (!m_aiPlayerIdDic.ContainsKey(m_protoData.name))
                m_aiPlayerIdDic.Add(m_protoData.name, UnityEngine.Random.Range(0, 100000));
            m_roleId.text = m_aiPlayerIdDic[m_protoData.name].ToString();
        }

        // Tutor level and points are fixed strings, not read from the career data.
        m_masterLevel.text = string.Format("Tutor Level: {0}", "Junior Tutor");
        m_masterPoint.text = string.Format("Tutor Point: {0}", "1000");
        //对战信息
        //mode
        m_matchType.ClearOptions();
        // Starts from career_data[m_dropDownIndex], or from an empty entry when there is no data
        // so the stats show defaults; the loop below replaces it when an option matches dropMode.
        var firstData = career_data.Length > 0 ? career_data[m_dropDownIndex] : new p_view_career_data();
        int selectedOpt = 0;
        matchTypeOpts = new List<Dropdown.OptionData>();
        // Skips "none_fight" and any mode GetModeName does not know. Example: [none_fight,
        // quick_fight, ladder_fight] with dropMode "Rank Competition" gives options [Quick Start,
        // Rank Competition], selectedOpt 1 and firstData career_data[2].
        for (var i = 0; i < career_data.Length; i++)
        {
            if (career_data[i].game_mode_name != "none_fight" && !string.IsNullOrEmpty(GetModeName(career_data[i].game_mode_name)))
            {
                matchTypeOpts.Add(new Dropdown.OptionData(GetModeName(career_data[i].game_mode_name)));
                if (GetModeName(career_data[i].game_mode_name) == dropMode)
                {
                    firstData = career_data[i];
                    selectedOpt = matchTypeOpts.Count - 1;
                }
            }

        }
        m_matchType.AddOptions(matchTypeOpts);
        // Setting value with the listener attached would call OnChangeMatchType, which calls
        // UpdateView again, so the listener is detached for this assignment.
        m_matchType.onValueChanged.RemoveListener(OnChangeMatchType);
        m_matchType.value = selectedOpt;
        m_matchType.onValueChanged.AddListener(OnChangeMatchType);

        // Wins, match count, hero, skin and like counts come from the top-level data and do not
        // change with the mode; play time and the stats below are per mode.
        m_winCnt.text = FormatString(m_protoData.win_count);
        m_playTime.text = TimeUtil.GetTimeSpanHoursString(firstData.hero_play_time);
        m_fightTimes.text = m_protoData.match_count.ToString();
        m_heroNum.text = m_protoData.forever_hero_count.ToString();
        m_skinNum.text = m_protoData.forever_role_count.ToString();
        m_zanNum.text = m_protoData.like_count.ToString();

        // A float count makes the averages fractional and "0.#" keeps at most one decimal: 7 kills
        // over 2 battles show "3.5", 9 over 3 show "3"; a count of zero shows "0" instead of
        // dividing.
        float cmt = firstData.battle_count;

        m_maxKill.text = firstData.murder_sum_max_per_game.ToString();
        m_totalKill.text = FormatString(firstData.murder);
        m_avgKill.text = cmt == 0 ? "0" : (firstData.murder / cmt).ToString("0.#");
        m_maxLastHit.text = firstData.kill_sum_max_per_game.ToString();
        m_totalLastHit.text = FormatString(firstData.kill_sum);
        m_avgLastHit.text = cmt == 0 ? "0" : (firstData.kill_sum / cmt).ToString("0.#");

        m_maxDmg.text = firstData.damage_sum_max_per_game.ToString();
        m_totalDmg.text = FormatString(firstData.damage_sum);
        m_avgDmg.text = cmt == 0 ? "0" : (firstData.damage_sum / cmt).ToString("0.#");

        m_goldMedelCnt.text = FormatString(firstData.gold_medal_sum);
        m_silverMedelCnt.text = FormatString(firstData.silver_medal_sum);
        m_bronzeMedelCnt.text = FormatString(firstData.copper_medal_sum);

        m_maxHeal.text = firstData.cure_sum_max_per_game.ToString();
        m_totalHeal.text = FormatString(firstData.cure_sum);
        m_avgHeal.text = cmt == 0 ? "0" : (firstData.cure_sum / cmt).ToString("0.#");

        m_maxSingleKill.text = firstData.single_wipe_out_max_per_game.ToString();
        m_totalSingleKill.text = FormatString(firstData.single_wipe_out);
        m_avgSingleKill.text = cmt == 0 ? "0" : (firstData.single_wipe_out / cmt).ToString("0.#");

        m_maxTargetKill.text = firstData.target_kill_max_per_game.ToString();
        m_totalTargetKill.text = FormatString(firstData.target_kill);
        m_avgTargetKill.text = cmt == 0 ? "0" : (firstData.target_kill / cmt).ToString("0.#");

        // Per-game max and average use TimeUtil.FormatTime, while the total uses this class's
        // FormatTime in whole minutes; the average is truncated to an int before formatting.
        m_maxTargetTime.text = TimeUtil.FormatTime(firstData.target_time_max_per_game, 1);
        m_totalTargetTime.text = FormatTime(firstData.target_time);
        m_avgTargetTime.text = cmt == 0 ? "0" : TimeUtil.FormatTime((int)(firstData.target_time / cmt), 1);

        // The MVP row is filled from the hold_on_fire fields, formatted as times like the
        // target-time row.
        m_maxMvp.text = TimeUtil.FormatTime(firstData.hold_on_fire_max_per_game, 1);
        m_totalMvp.text = FormatTime(firstData.hold_on_fire);
        m_avgMvp.text = cmt == 0 ? "0" : TimeUtil.FormatTime((int)(firstData.hold_on_fire / cmt), 1);
        m_expSlider.maxValue = m_protoData.total_exp;
        m_expSlider.value =m_protoData.cur_exp;

        // Honor always comes from the "ladder_fight" entry, whatever mode is selected; if no such
        // entry exists these texts and rank icons are left unchanged.
        for (int i = 0; i < career_data.Length; i++ )
        {
            if(career_data[i].game_mode_name == "ladder_fight")
            {
               m_credit.text = career_data[i].current_honor.ToString();
               m_creditMax.text = career_data[i].max_honor.ToString();
               m_creditRankLevel.Show(career_data[i].current_honor);
               m_creditMaxRankLevel.Show(career_data[i].max_honor);
            }
        }
    }
    /// <summary>
    /// Integer division truncates to whole minutes: 125 gives 2, shown as "2 points".
    /// </summary>
    string FormatTime(int num)
    {
        string result = "";
        num /= 60;
        result = string.Format("{0} points", num.ToString());
        return result;
    }
    /// <summary>
    /// Values of 100000 or more are shown in units of ten thousand, truncated: 123456 becomes 12
    /// and "12W"; 99999 stays "99999".
    /// </summary>
    string FormatString(int num)
    {
        string result = "";
        if(num >= 100000)
        {
            num /= 10000;
            result = string.Format("{0}W", num.ToString());
        }
        else
        {
            return num.ToString();
        }
        return result;

    }
    /// <summary>
    /// Returns an empty string for unknown keys, which UpdateView uses to leave those modes out of
    /// the dropdown.
    /// </summary>
    public static string GetModeName(string key)
    {
        switch (key)
        {
            case "quick_fight":
                return "Quick Start";
            case "ladder_fight":
                return "Rank Competition";
            case "street_fight":
                return "Leisure Mode";
            default:
                return "";
        }
    }

    void Toc_player_set_icon(toc_player_set_icon data)
    {
        // Reloads the icon from the local role's data, not from m_protoData.
        m_roleIcon.SetSprite(ResourceManager.LoadRoleIcon(PlayerSystem.roleData.icon));
    }
    /// <summary>
    /// Updates the frame the same way UpdateView does, using the id carried in the message.
    /// </summary>
    void Toc_player_equip_frame_head_data(toc_player_equip_frame_head_data data)
    {
        m_imgBound.gameObject.TrySetActive(data.id != 0);
        ConfigRoleIconBoxLine bl = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(data.id);
        m_imgBound.SetSprite(ResourceManager.LoadSprite("Common2", bl.Icon));
    }
    /// <summary>
    /// Re-queries the shown player's ban data so the countdown reflects the unban.
    /// </summary>
    private void Toc_player_unban_chat(toc_player_unban_chat data)
    {
        NetLayer.Send(new tos_player_query_ban_chat_data() { player_id = playerId });
    }
    /// <summary>
    /// Handler for "ui_update_ban_time"; sends the same query as after an unban.
    /// </summary>
    private void UpdateBan()
    {
        NetLayer.Send(new tos_player_query_ban_chat_data() { player_id = playerId });
    }

 private GameObject btnAddFriend;
 private GameObject m_banGo;
 private Text  m_banTime;
 /// <summary>
 /// Absolute ban end time, compared with TimeUtil.GetNowTimeStamp each frame; it is 0 until the ban
 /// reply arrives.
 /// </summary>
 private int bantimestamp;
}
