/*
 * Holds two UI pieces. TeamMemberItem wraps one team slot. RefreshStateUI and SetHeroIcon fill the
 * slot from a TeamMemberState and look the player up in BattleDataCenter.singleton.playerDic to
 * pick a rank (degree) icon. SetNoneInfo turns the slot into an empty searching slot whose spinner
 * Update turns, and OnNewChatMsg shows a chat bubble that a 2-second timer hides. PanelSkill shows
 * one hero's card: OnShow reads a hero id and an optional leave-button flag, fills in name,
 * specialty and difficulty stars, then puts the weapon in box 0 and up to six skills in boxes 1 to
 * 6.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Not a MonoBehaviour, so the search spinner only turns while the owner calls Update each frame.
/// </summary>
public class TeamMemberItem
{
    public Image    HeadIcon;
    public Image    m_degreeIcon;
    public Text     LevelText;
    public Text     Name;
    Text            m_txt_Content;
    MotionText      m_motxt_Content;
    Image           m_Image_ChatRoundBg;  //聊天气泡的背景  
    Image           m_acceptFX;
    GameObject      m_searching;
    Image           m_searchLoading;
    public GameObject m_vip;
    public Text     m_viplevel;
    protected Text titleText;
    /// <summary>
    /// Set by RefreshStateUI, reset to 0 by SetNoneInfo, and read through the playerId property.
    /// </summary>
    private long m_playerId = 0;   //房间里的玩家唯一ID。
    /// <summary>
    /// These two values are fixed in the constructor, and OnNewChatMsg positions the chat text from
    /// them.
    /// </summary>
    private Vector3 m_initChatPos;
    private float   m_chatMaxWidth;
    private GameObject m_goUpTeam;
    /// <summary>
    /// Id of the pending chat-hide timer; 0 means no timer is pending.
    /// </summary>
    private int m_wtfCD;
    public TeamMemberItem(GameObject go)
    {
        Transform trans = go.transform;
        m_acceptFX = trans.Find("HeadBg/HeadBorder").GetComponent<Image>();
        m_vip = trans.Find("HeadBg/HeadBorder/vip").gameObject;
        m_viplevel = trans.Find("HeadBg/HeadBorder/vip/Text").GetComponent<Text>();
        HeadIcon = trans.FindChild("HeadBg/HeadBorder/HeadMask/HeadIcon").GetComponent<Image>();
        m_degreeIcon = trans.FindChild("HeadBg/HeadBorder/DegreeIcon").GetComponent<Image>();
        // The rank icon starts hidden, and only the degree lookups in SetHeroIcon and
        // RefreshStateUI turn it on.
        ExtendFuncHelper.TrySetActive(m_degreeIcon.gameObject, false);
        LevelText = trans.FindChild("HeadBg/HeadBorder/LevelBg/Level").GetComponent<Text>();
        Name      = trans.FindChild("NickName").GetComponent<Text>();
        m_txt_Content = trans.Find("Chat/line").GetComponent<Text>();
        m_Image_ChatRoundBg = trans.Find("Chat/ChatBg").GetComponent<Image>();
        m_searching = trans.FindChild("HeadBg/HeadBorder/SearchLoading").gameObject;
        m_searchLoading = trans.Find("HeadBg/HeadBorder/SearchLoading/load").GetComponent<Image>();
        // The spinner image starts one eighth filled.
        m_searchLoading.fillAmount = 0.125f;
        m_motxt_Content = m_txt_Content.gameObject.AddComponent<MotionText>();
        m_motxt_Content.MaxImageSize = 22;
        titleText = go.transform.FindChild("TitleName").GetComponent<Text>();
        titleText.text = "";

        m_initChatPos = new Vector3(-19, -25, 0);
        m_chatMaxWidth = 231;

        // The Go_UpHasTeam child is optional. Without it m_goUpTeam stays null and RefreshStateUI
        // skips it.
        Transform goUpTeam = trans.Find("Go_UpHasTeam");
        if(goUpTeam != null)
        {
            m_goUpTeam = goUpTeam.gameObject;
        }
    }

    /// <summary>
    /// While the searching object is active, the loading image turns 500 degrees per second about
    /// local z. At 0.02 s per frame that is 10 degrees per frame.
    /// </summary>
    public void Update()
    {
        // 搜索英雄设置loading
        if (m_searching.activeSelf)
            m_searchLoading.transform.Rotate(0, 0, -Time.deltaTime * 500, Space.Self);
    }

    /// <summary>
    /// Sets alpha to 1 when selected and 0.5 otherwise. It also shows the head and level badge and
    /// hides the spinner.
    /// </summary>
    public void SetHeadSelected(bool selected)
    {
        Color color = HeadIcon.color;
        color.a = selected ? 1.0f : 0.5f;
        HeadIcon.color = color;
        ExtendFuncHelper.TrySetActive(HeadIcon.gameObject, true);
        ExtendFuncHelper.TrySetActive(LevelText.transform.parent.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_searching, false);
    }

    /// <summary>
    /// The sprite and visibility are set before the null check, so a null state still shows the
    /// icon. Everything after that needs a playerDic entry whose playerId matches a nonzero
    /// state.playerId.
    /// </summary>
    public void SetHeroIcon(Sprite sprite, TeamMemberState state)
    {
        HeadIcon.sprite = sprite;
        ExtendFuncHelper.TrySetActive(HeadIcon.gameObject, true);
        ExtendFuncHelper.TrySetActive(LevelText.transform.parent.gameObject, true);
        ExtendFuncHelper.TrySetActive(m_searching, false);

        if (state == null)
            return;

        GameRoleData data = null;
        Dictionary<long, GameRoleData> dic = BattleDataCenter.singleton.playerDic;
        // The keys are copied into a list and each entry is read by key. A state with playerId 0
        // never matches here, unlike RefreshStateUI, which falls back to uid.
        List<long> players = new List<long>(dic.Keys);
        for (int i = 0; i < players.Count; i++)
        {
            if (state.playerId != 0 && state.playerId == dic[players[i]].playerId)
            {
                data = dic[players[i]];
                break;
            }
        }

        ConfigHeroDegreeLine heroDegreeLine = null;
        ConfigHero HeroConfig = ConfigManager.GetConfig<ConfigHero>();

        if (data == null)
            return;

        // Only the degree entry whose hero name maps to PanelSelectHero.m_SelectedId counts. A
        // negative degree hides the icon and leaves heroDegreeLine null, and the else branch below
        // hides it again.
        for (int i = 0; i < data.degreeList.Length; i++)
        {
            ConfigHeroLine heroLine = HeroConfig.GetCfgByHeroRankName(data.degreeList[i].hero_name);
            // 不要铺那么长了，看一下目标的段位就行了。
            if (heroLine != null && heroLine.ID == PanelSelectHero.m_SelectedId)
            {
                if (data.degreeList[i].degree < 0)
                {
                    ExtendFuncHelper.TrySetActive(m_degreeIcon.gameObject, false);
                    break;
                }
                heroDegreeLine = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeById(heroLine.ID, data.degreeList[i].degree);
                break;
            }
        }
        if (heroDegreeLine != null)
        {
            // The icon is shown only when the hero's depot item exists and IsLocked is false. With
            // no depot item, its visibility stays as it was, but the Raise sprite is still set.
            p_item itemDataModer = ItemDataManager.GetDepotItem(heroDegreeLine.HeroId);
            if(itemDataModer != null)
            {
                bool isShowDegree = ItemDataManager.IsLocked(itemDataModer);
                ExtendFuncHelper.TrySetActive(m_degreeIcon.gameObject, !isShowDegree);
            }

            ExtendFuncHelper.SetSprite(m_degreeIcon, ResourceManager.LoadSprite("Raise", heroDegreeLine.IconKey), "");
        }
        else
        {
            ExtendFuncHelper.TrySetActive(m_degreeIcon.gameObject, false);
        }

        // vip及头像框
        ConfigRoleIconBoxLine headClassPath = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(data.head_frame_id);
        // head_frame_id picks the border sprite from Common2. The vip badge shows only for a
        // nonzero vip_level, but the level number is written either way.
        ExtendFuncHelper.SetSprite(m_acceptFX, ResourceManager.LoadSprite("Common2", headClassPath.Icon), "");
        ExtendFuncHelper.TrySetActive(m_vip, data.vip_level != 0);
        m_viplevel.text = data.vip_level.ToString();
    }

    /// <summary>
    /// A null state empties the slot. Otherwise the method stores the playerId, shows the hero,
    /// level and name, then looks up a rank icon for the player.
    /// </summary>
    public void RefreshStateUI(TeamMemberState state)
    {
        if (state == null)
        {
            SetNoneInfo();
            return;
        }
        GameRoleData player = null;

        m_playerId = state.playerId;

        // heroId 0 means no hero has been picked yet, so the head is hidden while the level badge
        // stays shown.
        if (state.heroId == 0)
        {
            ExtendFuncHelper.TrySetActive(HeadIcon.gameObject, false);
            ExtendFuncHelper.TrySetActive(m_searching, false);
            ExtendFuncHelper.TrySetActive(LevelText.transform.parent.gameObject, true);
        }
        else
        {
            ConfigHeroLine HeroData = ConfigManager.GetConfig<ConfigHero>().GetLine(state.heroId);
            ExtendFuncHelper.SetSprite(HeadIcon, ResourceManager.LoadSprite("Role", HeroData.Icon), "");
            ExtendFuncHelper.TrySetActive(HeadIcon.gameObject, true);
            ExtendFuncHelper.TrySetActive(LevelText.transform.parent.gameObject, true);
            ExtendFuncHelper.TrySetActive(m_searching, false);

            // Restores full alpha, undoing any 0.5 dimming left by SetHeadSelected(false).
            SetHeadSelected(true);
        }

        LevelText.text = state.level.ToString();
        Name.text = state.name;

        // The main player's name is orange (0.973, 0.58, 0.11); everyone else's is white.
        Name.color = state.isMain ? new Color(0.973f, 0.58f, 0.11f) : Color.white;

        if(m_goUpTeam != null)
        {
            ExtendFuncHelper.TrySetActive(m_goUpTeam, state.upHasTeam);
        }

        Dictionary<long, GameRoleData> dic = BattleDataCenter.singleton.playerDic;
        List<long> players = new List<long>(dic.Keys);
        for (int i = 0; i < players.Count; i++)
        {
            // A playerId of 0 falls back to matching uid, with the stored uid cast to int. A
            // nonzero playerId must match exactly.
            if(state.playerId == 0)
            {
                if(state.uid == (int)dic[players[i]].uid)
                {
                    player = dic[players[i]];
                    break;
                }
            }
            else if (state.playerId != 0 && state.playerId == dic[players[i]].playerId)
            {
                player = dic[players[i]];
                break;
            }
        }

        ConfigHeroDegreeLine heroDegreeLine = null;
        ConfigHero HeroConfig = ConfigManager.GetConfig<ConfigHero>();

        // Without a matching player, the rank icon keeps whatever visibility it already had.
        if(player == null)
        {
            return;
        }

        for (int i = 0; i < player.degreeList.Length; i++)
        {
            ConfigHeroLine heroLine = HeroConfig.GetCfgByHeroRankName(player.degreeList[i].hero_name);
            if(heroLine != null)
            {
                // With a nonzero playerId, the rank shown is for PanelSelectHero.m_SelectedId, as
                // in SetHeroIcon. With playerId 0, it is the entry for state.heroId, looked up
                // using player.heroId.
                if (state.playerId != 0)
                {
                    // 不要铺那么长了，看一下目标的段位就行了。
                    if (heroLine.ID != PanelSelectHero.m_SelectedId)
                        continue;
                    if (player.degreeList[i].degree < 0)
                    {
                        ExtendFuncHelper.TrySetActive(m_degreeIcon.gameObject, false);
                        break;
                    }
                    heroDegreeLine = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeById(PanelSelectHero.m_SelectedId, player.degreeList[i].degree);
                    break;
                }
                else
                {
                    if (heroLine.ID == state.heroId)
                    {
                        heroDegreeLine = ConfigManager.GetConfig<ConfigHeroDegree>().GetCfgHeroDegreeById(player.heroId, player.degreeList[i].degree);
                        break;
                    }
                }
            }

        }

        // Only a found line shows the icon. Apart from a negative degree, this method never hides
        // the icon when no line is found.
        if (heroDegreeLine != null)
        {
            ExtendFuncHelper.TrySetActive(m_degreeIcon.gameObject, true);
            ExtendFuncHelper.SetSprite(m_degreeIcon, ResourceManager.LoadSprite("Raise", heroDegreeLine.IconKey), "");
        }
    }

    /// <summary>
    /// Empty slot: the spinner is on, the head and level badge are off, the texts are cleared and
    /// playerId is reset. The name color and rank icon keep their previous state.
    /// </summary>
    public void SetNoneInfo()
    {
        ExtendFuncHelper.TrySetActive(m_searching, true);
        ExtendFuncHelper.TrySetActive(HeadIcon.gameObject, false);
        ExtendFuncHelper.TrySetActive(LevelText.transform.parent.gameObject, false);
        LevelText.text = "";
        Name.text = "";
        m_playerId = 0;
    }

    /// <summary>
    /// 新聊天内容
    /// </summary>
    public void OnNewChatMsg(string content, string strName)
    {
        ExtendFuncHelper.TrySetActive(m_txt_Content.transform.parent.gameObject, true);
        // Each message restarts the 2-second timer, so the bubble hides 2 seconds after the latest
        // message.
        if (m_wtfCD != 0)
            TimerManager.RemoveTimeOut(m_wtfCD);
        m_wtfCD = TimerManager.SetTimeOut(2f, OnChatTimeOut, false);

        // Only the text before the first newline is shown, so "hi", newline, "there" shows "hi".
        // Null or empty content is passed through as is.
        int index = !string.IsNullOrEmpty(content) ? content.IndexOf('\n') : -1;
        string show = index != -1 ? content.Substring(0, index) : content;

        m_txt_Content.text = show;
        m_motxt_Content.Create(null, strName);
        
        int minSize = 0; 
        // Bubble width is the text's preferred width, capped at the text box width, plus 38;
        // height is at least 52. A preferred size of 100 by 30 in a 231-wide box gives a 138 by 52
        // bubble.
        m_Image_ChatRoundBg.rectTransform.sizeDelta = new Vector2(Mathf.Clamp(m_txt_Content.preferredWidth, minSize, m_txt_Content.rectTransform.sizeDelta.x) + 38, Mathf.Max(52, m_txt_Content.preferredHeight + 7));
        // posX plus the capped width always equals -19 + 231 - 8 = 204. Width 100 gives posX 104,
        // and width 300 is capped to 231, giving -27.
        float posX = m_initChatPos.x + m_chatMaxWidth - Mathf.Min(m_txt_Content.preferredWidth, m_chatMaxWidth) - 8;
        m_txt_Content.rectTransform.anchoredPosition = new Vector3(posX, m_initChatPos.y, m_initChatPos.z);
        Logger.Log("TeamMemberItem  OnNewChatMsg x={0},y={1},z={2}", posX, m_initChatPos.y, m_initChatPos.z);
    }

    /// <summary>
    /// Timer callback: hides the bubble and clears the id, so the next message does not try to
    /// remove a timer that has already fired.
    /// </summary>
    void OnChatTimeOut()
    {
        ExtendFuncHelper.TrySetActive(m_txt_Content.transform.parent.gameObject, false);
        m_wtfCD = 0;
    }

    public long playerId
    {
        get { return m_playerId; }
    }
}

/// <summary>
/// 技能信息界面
/// </summary>
public class PanelSkill : BasePanel
{
    /// <summary>
    /// Both lists are indexed by ConfigHeroLine.Goodat. Index 0 is blank, and 1 to 3 give the label
    /// and its icon name in the Battle2 atlas.
    /// </summary>
    List<string> GOODAT = new List<string>() { "", "Attack", "Defense", "Heal" };
    List<string> GOODAT_ICON = new List<string>() { "", "icon_boning", "icon_armor", "icon_support" };

    Button       btn_confirm; // 离开按钮

    Text         txt_name; // 英雄名称
    Image        img_Name; // 名称挂件
    Text         txt_goodat; // 擅长
    Image        img_icon; // 擅长功能的图标

    Image        img_start1; // 星级1
    Image        img_start2; // 星级2
    Image        img_start3; // 星级3
    enum GoodatType // 英雄擅长
    {
        Attackt = 1,
        Defense,
        Treatment
    }

    /// <summary>
    /// Defaults to true. OnShow overwrites it only when a second parameter is passed; otherwise the
    /// previous show's value stays.
    /// </summary>
    bool showLeaveBtn=true; // 显示离开按钮吗

    /// <summary>
    /// Set from the first parameter in OnShow, together with heroCfg. Without that parameter, the
    /// previous hero is shown again.
    /// </summary>
    int  heroId;
    // 英雄配置
    ConfigHeroLine heroCfg;

    /// <summary>
    /// Init fills this with whichever of skillInfoBox0 to skillInfoBox6 exist, in order. OnShow
    /// then addresses positions 0 to 6.
    /// </summary>
    List<SkillItemBox> skillInfoList; // 技能信息表

    public PanelSkill()
    {
        skillInfoList = new List<SkillItemBox>();

        SetPanelPrefabPath("UI/Skill/PanelSkill");
        AddPreLoadRes("Atlas/SkillIcon", EResType.Atlas);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
        
        AddPreLoadRes("UI/Skill/PanelSkill", EResType.UI);
    }

    public override void Init()
    {
        txt_name              = m_tran.Find("Top/name").GetComponent<Text>();
        img_Name              = m_tran.Find("Top/name/icon").GetComponent<Image>();
        txt_goodat            = m_tran.Find("Top/goodat").GetComponent<Text>();
        img_icon              = m_tran.Find("Top/icon").GetComponent<Image>();
        img_start1            = m_tran.Find("Top/difficulty/start1").GetComponent<Image>();
        img_start2            = m_tran.Find("Top/difficulty/start2").GetComponent<Image>();
        img_start3            = m_tran.Find("Top/difficulty/start3").GetComponent<Image>();
        btn_confirm           = m_tran.Find("Bottom/btn_confirm").GetComponent<Button>();

        // 技能信息初始化
        for (int i = 0; i < 7; i++)
        {
            // Missing boxes are skipped, so list positions follow only the boxes that were found.
            Transform tran = m_tran.transform.Find("Center/skillInfo/skillInfoBox" + i);
            if (tran != null)
            {
                SkillItemBox skillInfoBox = new SkillItemBox(tran.gameObject);
                skillInfoList.Add(skillInfoBox);
            }
        }
    }

    public override void InitEvent()
    {
        UIEventListener.Get(btn_confirm.gameObject).AddClickListener(OnClickLeave);
    }

    /// <summary>
    /// If the panel being returned to is a PanelSBattle, the cursor is locked and hidden again
    /// before switching back, reversing the unlock done in OnShow.
    /// </summary>
    void OnClickLeave(GameObject target,PointerEventData eventdata)
    {
        BasePanel lastPanel = UIManager.GetLastPanel();
        if (lastPanel != null && lastPanel is PanelSBattle)
        {
            UnityEngine.Cursor.lockState = CursorLockMode.Locked;
            UnityEngine.Cursor.visible = false;
        }
        HidePanel();
        UIManager.ShowLastPanel();
    }

    public override void OnShow()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // 数据初始化
        if (m_params.Length > 0)
        {
            // The first parameter is the hero id as a boxed int. The second, if present, is a bool
            // that controls the leave button.
            heroId = (int)m_params[0];
            heroCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(heroId);
        }

        if (m_params.Length > 1)
        {
            showLeaveBtn = (bool)m_params[1];
        }

        if(showLeaveBtn)
        {
            ExtendFuncHelper.TrySetActive(btn_confirm.gameObject, true);
        }
        else
        {
            ExtendFuncHelper.TrySetActive(btn_confirm.gameObject, false);
        }

        txt_name.text = heroCfg.DispName;
        img_Name.SetSprite(ResourceManager.LoadSprite("Role", heroCfg.NameIcon), "");

        // Goodat 2, for example, shows "Defense" with icon_armor.
        txt_goodat.text = GOODAT[heroCfg.Goodat];
        img_icon.SetSprite(ResourceManager.LoadSprite("Battle2", GOODAT_ICON[heroCfg.Goodat]), "");

        // Difficulty 1 to 3 turns that many stars white and the rest black. Any other value leaves
        // the colors from the previous show.
        if (heroCfg.Difficulty == 1)
        {
            img_start1.color = Color.white;
            img_start2.color = Color.black;
            img_start3.color = Color.black;
        }
        else if (heroCfg.Difficulty == 2)
        {
            img_start1.color = Color.white;
            img_start2.color = Color.white;
            img_start3.color = Color.black;
        }
        else if (heroCfg.Difficulty == 3)
        {
            img_start1.color = Color.white;
            img_start2.color = Color.white;
            img_start3.color = Color.white;
        }
       
        // 首个显示武器技能
        SkillItemBoxData weaponSkillData = new SkillItemBoxData();
        weaponSkillData.heroId            = heroId;
        weaponSkillData.isWeaponSkill     = true;
        // The first weapon row with this HeroID fills box 0, with shortcut "1". If there is none,
        // skillId stays 0, an error is logged, and box 0 is still reset with only heroId and the
        // weapon flag set.
        for (int i = 0; i < SGlobalConfig.weapon.m_dataArr.Length; i++)
        {
            ConfigWeaponLine line = SGlobalConfig.weapon.m_dataArr[i];
            if (line.HeroID == heroId)
            {
                weaponSkillData.skillId      = line.ID;
                weaponSkillData.skillName    = line.DispName;
                weaponSkillData.skillShortcut= "1";
                weaponSkillData.skillIcon    = line.WeaponIcon;
                weaponSkillData.leftBtnDesc  = line.LeftButtonDesc;
                weaponSkillData.rightBtnDesc = line.RightButtonDesc;
                break;
            }
        }
        if (weaponSkillData.skillId == 0)
        {
            Logger.Error("英雄没有配武器，英雄 id = " + heroId);
        }
        skillInfoList[0].ResetData(weaponSkillData);

        // 技能显示
        List<int> skillList = new List<int>();
        {
            // Skills fill boxes 1 to 6 in the order Skill4, Skill3, Skill1, Skill2, Skill5,
            // Skill6. A box is hidden when its id has no ConfigSSkill row or already appeared
            // earlier; for example, Skill1 equal to Skill4 hides box 3. Ids are recorded even when
            // they do not resolve.
            SkillItemBoxData data = CreateSkillItemBoxData(heroCfg.Skill4);
            if (data != null)
            {
                skillInfoList[1].SetActive(true);
                skillInfoList[1].ResetData(data);
            }
            else
            {
                skillInfoList[1].SetActive(false);
            }
            skillList.Add(heroCfg.Skill4);
        }
        
        {
            SkillItemBoxData data = CreateSkillItemBoxData(heroCfg.Skill3);
            if (data != null && !skillList.Contains(heroCfg.Skill3))
            {
                skillInfoList[2].SetActive(true);
                skillInfoList[2].ResetData(data);
            }
            else
            {
                skillInfoList[2].SetActive(false);
            }
            skillList.Add(heroCfg.Skill3);
        }
       
        {
            SkillItemBoxData data = CreateSkillItemBoxData(heroCfg.Skill1);
            if (data != null && !skillList.Contains(heroCfg.Skill1))
            {
                skillInfoList[3].SetActive(true);
                skillInfoList[3].ResetData(data);
            }
            else
            {
                skillInfoList[3].SetActive(false);
            }
            skillList.Add(heroCfg.Skill1);
        }
      
        {
            SkillItemBoxData data = CreateSkillItemBoxData(heroCfg.Skill2);
            if (data != null && !skillList.Contains(heroCfg.Skill2))
            {
                skillInfoList[4].SetActive(true);
                skillInfoList[4].ResetData(data);
            }
            else
            {
                skillInfoList[4].SetActive(false);
            }
            skillList.Add(heroCfg.Skill2);
        }
      
        {
            SkillItemBoxData data = CreateSkillItemBoxData(heroCfg.Skill5);
            if (data != null && !skillList.Contains(heroCfg.Skill5))
            {
                skillInfoList[5].SetActive(true);
                skillInfoList[5].ResetData(data);
            }
            else
            {
                skillInfoList[5].SetActive(false);
            }
            skillList.Add(heroCfg.Skill5);
        }
       
        {
            // This is the last slot, so its id is not added to skillList.
            SkillItemBoxData data = CreateSkillItemBoxData(heroCfg.Skill6);
            if (data != null && !skillList.Contains(heroCfg.Skill6))
            {
                skillInfoList[6].SetActive(true);
                skillInfoList[6].ResetData(data);
            }
            else
            {
                skillInfoList[6].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns null when ConfigSSkill has no row for the id, and OnShow hides the matching box in
    /// that case.
    /// </summary>
    SkillItemBoxData CreateSkillItemBoxData(int skillId)
    {
        TDSSKillInfo ss = ConfigManager.GetConfig<ConfigSSkill>().GetLine(skillId);
        if (ss != null)
        {
            SkillItemBoxData skillItemBoxData    = new SkillItemBoxData();
            skillItemBoxData.isWeaponSkill       = false;
            skillItemBoxData.skillId             = skillId;
            skillItemBoxData.heroId              = heroId;
            skillItemBoxData.skillName           = ss.Name;
            skillItemBoxData.skillShortcut       = ss.SkillShortcut;
            skillItemBoxData.skillIcon           = ss.SkillIcon;
            skillItemBoxData.skillDesc           = ss.SkillDesc;
            skillItemBoxData.ultimateSkill       = ss.UltimateSkill;
            return skillItemBoxData;
        }
        return null;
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
        // F2 closes the panel the same way as the leave button, even when the button is hidden.
        // The null arguments are never read by OnClickLeave.
        if (Input.GetKeyUp(KeyCode.F2))
        {
            OnClickLeave(null, null);
        }
    }
}
