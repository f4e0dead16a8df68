/*
 * Drives the spectator HUD shown while watching another player. It listens for watch-switch events
 * and rebuilds the watched hero's portrait, five-part health bar, skill icons and ultimate charge
 * meter, and it lists the heroes of the two camps in two grids. Init caches the UI references and
 * must run before InitEvent and OnShow, because those call UpdateMember and UpdateUI. Health is
 * polled in Update: new per-slot targets go into m_ChangeHpList while m_CurHpList holds what is
 * drawn, and OnUpdate moves the drawn values toward the targets over several frames. Update also
 * refreshes the fire-power slider from the hero's contribution and ticks skill cooldowns.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PanelWatch : BasePanel
{
    #region 定义
    /// <summary>
    /// Size of the ring that GetContrbuteInfoThenMove cycles through; the index wraps back to 0
    /// when it reaches this count.
    /// </summary>
    private const int MAX_KILL_INFO_SHOW = 4;
    private GameObject m_bigGo;
    //观察者模式
    private int watchId = -1;
    private Text m_playerName;
    private GameObject m_nextPlayer;
    private GameObject m_prePlayer;
    private GameObject m_switchViewer;
    private OwPlayModel m_gameOwPlayModel;
    DataGrid memberGrid_1;

    DataGrid memberGrid_2;

    private GameObject btnHide;
    private GameObject btnShow;
    private GameObject info_Go;

    //HP
    private Image headImg;
    private Image vip_bound;
    private GameObject vip_level;
    private Text vip_level_text;
    private OWHealthBar m_HpBarBg;
    private OWHealthBar m_HpBar;
    private OWHealthBar m_HpBarFrame;
    private Text m_HpText;

    private Image m_HpBarBuffBg;
    private Image m_HpBarBuffIcon;

    private Image m_FirePowerBar;
    private GameObject m_pinsiEffectParent;
    /// <summary>
    /// Last total passed to either SetHpInfo overload: the sum of the five target slots, or the
    /// animated sum written from OnUpdate.
    /// </summary>
    private float m_CurHp;
    /// <summary>
    /// Target total minus drawn total from the last SetHpInfo call. A positive value animates
    /// healing and a negative one animates damage; OnUpdate sets it back to 0 when the animation
    /// ends.
    /// </summary>
    private float m_ChangeHpDelta;
    private float m_LastChangeHpDelta;
    private bool m_boolchange;
    /// <summary>
    /// Per-slot values currently drawn on the bar, in the order white, yellow, addyellow, blue and
    /// the fifth slot. Init fills it with five zeros so InitHp and OnUpdate can index 0..4.
    /// </summary>
    private List<float> m_CurHpList;
    /// <summary>
    /// Per-slot target values, in the same order as m_CurHpList. OnUpdate moves m_CurHpList toward
    /// these.
    /// </summary>
    private List<float> m_ChangeHpList;
    /// <summary>
    /// Seconds since the last target change. It sets how large OnUpdate's step is; see the ramp
    /// there.
    /// </summary>
    private float m_HpChangeTime = 0;

    //火力砖
    private Slider m_powerSlider;
    private Transform m_sliderHandle;
    private UIEffect m_sliderHandleEffect;
    private UIEffect m_pinsiEffect;

    //角色信息
    private GameObject m_goRoleInfo;

    //技能
    private Transform m_SkillItemTrans;
    private List<SkillUIItem> m_SkillItemList = new List<SkillUIItem>();
    private HeroBase watchhero;
    /// <summary>
    /// CurLife seen on the last frame it was applied. OnUpdate pushes new targets only when the
    /// live value differs from this.
    /// </summary>
    private int m_lastLife;

    //大招
    private Image m_ChargingBar;
    private Text m_ChargingPercent;
    private GameObject m_ChagringDoneGo;
    private Image m_ChargingDoneIcon;
    private Transform m_StartEffectSlot;
    private Transform m_EffectSlot;
    private UIEffect m_PowerStartEffect;
    private UIEffect m_PowerEffect;
    /// <summary>
    /// Percent from the previous SetChargePowerInfo call. A drop below it means the charge was
    /// spent, and it is also used to detect the moment 100 is first reached.
    /// </summary>
    private float m_LastPercent;
    private GameObject m_chargeGo;
    private GameObject m_powerGo;
    private GameObject m_goPlayerInfo;
    private Image m_powerbar;
    /// <summary>
    /// Set while the full-charge effect is showing, so that ShowPowerEffect starts it only once per
    /// full charge.
    /// </summary>
    public bool hasEffectPlay = false;
    private Transform m_headEffectTran;

    private string m_PowerSkillIcon;

    //输出
    private Text txt_contribute;


    private GameObject m_contributeGo;

    private List<ContributeInfo> m_contributeInfoInfoList = new List<ContributeInfo>();

    /// <summary>
    /// Queue of text entries. UpdateContributeInfo takes at most one entry from the front each
    /// frame.
    /// </summary>
    private List<string> contributeStringList = new List<string>();
    /// <summary>
    /// Queue of contribution records, drained one per frame in the same way as
    /// contributeStringList.
    /// </summary>
    private List<p_data_contribute> contributeDataList = new List<p_data_contribute>();

    private UIEffect contributeEffect;
    private UIEffect contributeEffect2;
    /// <summary>
    /// Ring position in m_contributeInfoInfoList. It is advanced before use, so the first entry
    /// returned is index 1.
    /// </summary>
    private int m_contributeInfoCurrentIndex = 0;
    #endregion
    public PanelWatch()
    {
        SetPanelPrefabPath("UI/Battle/PanelWatch");
        AddPreLoadRes("UI/Battle/PanelWatch", EResType.UI);
        AddPreLoadRes("Atlas/Role", EResType.Atlas);
    }

    #region ui event
    public override void Init()
    {
        // Init only caches references and sets the starting state. Events are wired later in
        // InitEvent, so these fields must be set before that call.
        m_bigGo = m_tran.Find("Bottom").gameObject;
        m_playerName =m_tran.Find("Bottom/PlayerName").GetComponent<Text>();
        m_nextPlayer = m_tran.Find("Bottom/NextPlayer").gameObject;
        m_prePlayer = m_tran.Find("Bottom/PrePlayer").gameObject;
        m_switchViewer = m_tran.Find("Bottom/ViewChange").gameObject;
        // Cached play model. UpdateMember looks it up again on its own rather than using this
        // field.
        m_gameOwPlayModel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;

        //member
        btnHide = m_tran.Find("Right/info/btnHide").gameObject;
        btnShow = m_tran.Find("Right/btnShow").gameObject;

        GameObject go = m_tran.Find("Right/info/memberContent_1").gameObject;
        // The first grid holds the camp of the first non-servant hero found by UpdateMember, and
        // the second grid holds everyone else.
        memberGrid_1 = go.AddComponent<DataGrid>();
        memberGrid_1.SetItemRender(m_tran.Find("Right/info/memberContent_1/render").gameObject, typeof(ItemWatchMember));
        memberGrid_2 = (m_tran.Find("Right/info/memberContent_2").gameObject).AddComponent<DataGrid>();
        memberGrid_2.SetItemRender(m_tran.Find("Right/info/memberContent_2/render").gameObject, typeof(ItemWatchMember));

        info_Go = m_tran.Find("Right/info").gameObject;

        m_goPlayerInfo = m_tran.Find("playerInfo").gameObject;

        headImg = m_tran.Find("playerInfo/RoleInfo/HeadBg/HeadIconBg/HeadIcon").GetComponent<Image>();
        vip_bound = m_tran.Find("playerInfo/RoleInfo/HeadBg/HeadIconBg").GetComponent<Image>();
        vip_level = m_tran.Find("playerInfo/RoleInfo/HeadBg/HeadIconBg/vip").gameObject;
        vip_level_text = m_tran.Find("playerInfo/RoleInfo/HeadBg/HeadIconBg/vip/Text").GetComponent<Text>();

        m_HpBarBg = m_tran.Find("playerInfo/RoleInfo/HpBarBg").GetComponent<OWHealthBar>();
        m_HpBar = m_tran.Find("playerInfo/RoleInfo/HpBar").GetComponent<OWHealthBar>();
        m_HpBarFrame = m_tran.Find("playerInfo/RoleInfo/HpBarFrame").GetComponent<OWHealthBar>();
        m_HpBarBuffBg = m_tran.Find("playerInfo/RoleInfo/HpBarBuffBg").GetComponent<Image>();
        m_HpBarBuffIcon = m_tran.Find("playerInfo/RoleInfo/HpBarBuffIcon").GetComponent<Image>();
        m_powerSlider = m_tran.Find("playerInfo/RoleInfo/FirePower/FirePowerBg").GetComponent<Slider>();
        m_sliderHandle = m_tran.Find("playerInfo/RoleInfo/FirePower/FirePowerBg/Handle");
        m_headEffectTran = m_tran.Find("playerInfo/RoleInfo/HeadBg/HeadIconBg");

        m_HpText = m_tran.Find("playerInfo/RoleInfo/Hp").GetComponent<Text>();
        // Both lists need exactly five entries before InitHp or OnUpdate run, because all HP code
        // indexes slots 0..4 directly.
        m_CurHpList = new List<float>();
        for (int i = 0; i < 5; i++)
        {
            m_CurHpList.Add(0);
        }
        m_ChangeHpList = new List<float>();
        for (int i = 0; i < 5; i++)
        {
            m_ChangeHpList.Add(0);
        }
        //火力砖
        m_powerSlider.value = 0;

        // The handle effect is created on the first Init and only replayed if it already exists,
        // so repeated Init calls do not stack copies.
        if (m_sliderHandleEffect == null)
        {
            m_sliderHandleEffect = UIEffect.ShowEffect(m_sliderHandle, "UI_huoliquankai_huolizhitiao", new Vector3(-6f, 0f, 0f));
        }
        else
        {
            m_sliderHandleEffect.Play();
        }

        //详情面板
        info_Go.TrySetActive(true);

        // Starts with the member list expanded. btnHideClick and btnShowClick swap these three
        // objects as a set.
        btnHide.TrySetActive(true);
        btnShow.TrySetActive(false);

        //技能
        m_SkillItemTrans = m_tran.Find("playerInfo/WeaponSkillPart/SkillIconItem");
        // The template item is hidden; SkillUIItem instances are built from it in
        // InitHeroSkillInfo.
        m_SkillItemTrans.gameObject.TrySetActive(false);

        //大招
        m_ChargingBar = m_tran.Find("playerInfo/ChargePower/ChargingPower/ChargingPowerFg").GetComponent<Image>();
        m_ChargingPercent = m_tran.Find("playerInfo/ChargePower/ChargingPower/ChargingPowerFg/ChargingPercent").GetComponent<Text>();
        m_ChagringDoneGo = m_tran.Find("playerInfo/ChargePower/ChargeDonePower").gameObject;
        m_ChargingDoneIcon = m_tran.Find("playerInfo/ChargePower/ChargeDonePower/ChargeDonePowerFg").GetComponent<Image>();
        m_StartEffectSlot = m_tran.Find("playerInfo/ChargePower/effectslot");
        m_EffectSlot = m_tran.Find("playerInfo/ChargePower");
        m_powerbar = m_tran.Find("playerInfo/ChargePower/ChargingPower/ChargingPowerFg/powerbar").GetComponent<Image>();
        m_powerGo = m_tran.Find("playerInfo/ChargePower/ChargeDonePower").gameObject;
        m_chargeGo = m_tran.Find("playerInfo/ChargePower/ChargingPower").gameObject;
    }


    #region RoleInfo
    /// <summary>
    /// Fills the portrait from the hero's config icon. It also shows the head frame only when
    /// head_frame_id is non-zero and the VIP badge only when vip_level is non-zero. The text is
    /// written even when the badge is hidden. Nothing changes when the hero has no config or no
    /// hero line is found.
    /// </summary>
    private void OnShowRoleInfoUI(HeroBase hero)
    {
        if (hero.heroCfg == null) return;
        ConfigHeroLine line = SGlobalConfig.hero.GetLine(hero.heroCfg.ID);
        if (line != null)
        {
            ExtendFuncHelper.SetSprite(headImg, ResourceManager.LoadSprite("Role", line.Icon));
            vip_bound.enabled = !(hero.heroData.mRoleData.head_frame_id == 0);
            ConfigRoleIconBoxLine frame = ConfigManager.GetConfig<ConfigRoleIconBox>().GetLine(hero.heroData.mRoleData.head_frame_id);
            ExtendFuncHelper.SetSprite(vip_bound, ResourceManager.LoadSprite("Common2", frame.Icon));
            vip_level.TrySetActive(!(hero.heroData.mRoleData.vip_level == 0));
            vip_level_text.text = "" + hero.heroData.mRoleData.vip_level;
        }
    }
    #endregion
    #endregion

    #region OnShowBigGo
    public void SetBigGoActive(bool show)
    {
        m_bigGo.TrySetActive(show);
    }
    #endregion

    #region event
    public override void InitEvent()
    {
        // The panel never picks a hero itself. The buttons below only dispatch requests, and the
        // watch system answers with "watch_switch_to_hero" (which runs UpdateUI) or
        // "player_no_player_can_watch".
        AddEventListener<HeroBase>("watch_switch_to_hero", UpdateUI);
        AddEventListener("player_no_player_can_watch", UpdateNoPlayerUI);
        UGUIClickHandler.Get(m_nextPlayer).onPointerClick += (lis, pt) =>
        {
            GameDispatcher.Dispatch("player_switch_next_player");
        };
        UGUIClickHandler.Get(m_prePlayer).onPointerClick += (lis, pt) =>
        {
            GameDispatcher.Dispatch("player_switch_pre_player");
        };
        UGUIClickHandler.Get(m_switchViewer).onPointerClick += (lis, pt) =>
        {
            GameDispatcher.Dispatch("watch_switch_next_view");
        };

        //member
        AddEventListener<HeroBase>("hero_change", OnHeroChange);
        // The member grids are rebuilt whenever a hero changes or hero setup finishes, so joins
        // and leaves show up without the panel being reopened.
        AddEventListener("hero init complete", UpdateMember);

        // Cooldown and energy events reach the skill item whose skillID matches. Ids with no item
        // are ignored by GetSkillItem's null result.
        AddEventListener<p_fight_skill_cd>("skill_cd_set_watch", SetSkillCd);
        AddEventListener<int, int>("hero_main_skill_energy_change", SkillEnergyChange);
        //详情面板显示／隐藏
        AddEventListener<float>("ui_update_power_progress_watch", SetChargePowerInfo);
        UGUIClickHandler.Get(btnHide).onPointerClick += btnHideClick;
        UGUIClickHandler.Get(btnShow).onPointerClick += btnShowClick;
        // Fills the grids once right away, before any hero event has arrived.
        UpdateMember();
    }

    void SetSkillCd(p_fight_skill_cd data)
    {
        SetSkillCD(data.id, data.cd_time);
    }

    private void btnHideClick(GameObject target, PointerEventData eventData)
    {
        info_Go.TrySetActive(false);
        btnHide.TrySetActive(false);
        btnShow.TrySetActive(true);
    }
    private void btnShowClick(GameObject target, PointerEventData eventData)
    {
        info_Go.TrySetActive(true);
        btnHide.TrySetActive(true);
        btnShow.TrySetActive(false);
    }
    #region member
    private void OnHeroChange(HeroBase hero)
    {
        UpdateMember();
    }
    /// <summary>
    /// Splits the world's heroes into two camps, skipping null entries and servants. The camp of
    /// the first hero that qualifies becomes grid 1, so dictionary enumeration order decides which
    /// side is listed first. An empty dictionary gives two empty arrays.
    /// </summary>
    void UpdateMember()
    {
        // Starting value meaning no camp is picked yet. It is replaced by the first qualifying
        // hero's camp, and every hero not in that camp goes to camp_2.
        int targetCamp = -4399;
        OwPlayModel playmodel = global::졶.WorldManager.singleton.GetPlayModel() as OwPlayModel;
        Dictionary<int, HeroBase>.Enumerator ite = global::졶.WorldManager.singleton.GetHeroDict().GetEnumerator();
        List<HeroBase> camp_1 = new List<HeroBase>();
        List<HeroBase> camp_2 = new List<HeroBase>();
        while (ite.MoveNext())
        {
            HeroBase hero = ite.Current.Value;
            if (hero != null && !hero.isServant)
            {
                if (targetCamp == -4399)
                {
                    targetCamp = hero.heroData.camp;
                }
                if (hero.heroData.camp == targetCamp)
                {
                    camp_1.Add(hero);
                }
                else
                {
                    camp_2.Add(hero);
                }
            }
        }

        memberGrid_1.Data = camp_1.ToArray();
        memberGrid_2.Data = camp_2.ToArray();

    }

    #endregion

    //切换到某玩家
    private void UpdateUI(HeroBase hero)
    {
        // Shows the player info and navigation controls that UpdateNoPlayerUI hides.
        m_goPlayerInfo.TrySetActive(true);
        m_playerName.text = hero.heroData.mRoleData.name;
        m_playerName.gameObject.TrySetActive(true);

        m_nextPlayer.TrySetActive(true);
        m_prePlayer.TrySetActive(true);
        m_switchViewer.TrySetActive(true);

        // Portrait, HP, skills and charge are rebuilt in this order. The skill items must exist
        // before the cooldown replay at the end, or SetSkillCd would find no item to update.
        watchhero = hero;
        OnShowRoleInfoUI(hero);
        // InitHp, InitHeroSkillInfo and SetChargePowerInfo read WatchManager.singleton.watchHero,
        // not the hero parameter, so they assume the watch manager already points at this hero.
        InitHp(); //Init 5HeroLifeInfo
        InitHeroSkillInfo();
        SetChargePowerInfo(hero.heroData.Power);

        InitContributeInfoUI();
        // Replays the hero's stored cooldowns so that items rebuilt mid-cooldown show the
        // remaining time instead of being ready.
        for (int i = 0; i < hero.heroData.skillcdList.Count; i++)
        {
            SetSkillCd(hero.heroData.skillcdList[i].info);
        }
    }

    private void UpdateNoPlayerUI()
    {
        m_playerName.gameObject.TrySetActive(false);

        m_nextPlayer.TrySetActive(false);
        m_prePlayer.TrySetActive(false);
        m_switchViewer.TrySetActive(false);
        m_goPlayerInfo.TrySetActive(false);
    }
    #endregion

    #region ui
    public override void OnShow()
    {

        // Only refreshes in watch mode. With no hero to watch it falls back to the hidden-controls
        // state.
        if (global::졶.WorldManager.singleton.IsWatch())
        {
            if (WatchManager.singleton.watchHero != null)
            {
                UpdateUI(WatchManager.singleton.watchHero);
            }
            else
            {
                UpdateNoPlayerUI();
            }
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
        // Nothing runs while the panel is closed, so HP animation, fire power and cooldown ticking
        // all pause together.
        if (!IsOpen())
        {
            return;
        }
        OnUpdate();

        //伤害排名中各种伤害的显示

        UpdateContributeInfo();

        for (int i = 0; i < m_SkillItemList.Count; i++)
        {
            m_SkillItemList[i].UpdateCD();
        }
    }
    #endregion

    #region life
    /// <summary>
    /// Reads the watched hero's first five LifeInfo entries, so the list must hold at least five.
    /// Drawn and target values are both set to the same numbers, which leaves no delta for OnUpdate
    /// to animate and the bar jumps straight to the current state. Returns without change if the
    /// hero, its data or its lifeInfo is null.
    /// </summary>
    private void InitHp()
    {
        Logger.Log("InitHp start");
        if (WatchManager.singleton.watchHero == null || WatchManager.singleton.watchHero.heroData == null || (null == WatchManager.singleton.watchHero.heroData.lifeInfo))
        {
            return;
        }
        Logger.Log("InitHp success");
        List<LifeInfo> list = WatchManager.singleton.watchHero.heroData.lifeInfo;
        // The maximum is the sum of the five slot maxima. For example, 200+50+0+0+0 gives 250,
        // which becomes the MaxHp of all three bars.
        float maxHp = list[0].life_max + list[1].life_max + list[2].life_max + list[3].life_max + list[4].life_max;
        float curHp = 0;
        for (int i = 0; i < 5; i++)
        {
            m_CurHpList[i] = list[i].life;
            m_ChangeHpList[i] = list[i].life;
            curHp += m_CurHpList[i];
        }
        SetHpInfo(maxHp, m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4]);
        SetBarProgress(m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4], maxHp);
        SetHpInfo(curHp, maxHp);
    }

    /// <summary>
    /// Takes new per-slot targets. It sets the bar maximum, shows the new total in the text, resets
    /// the ramp timer if any target moved, stores the targets, and computes m_ChangeHpDelta against
    /// the drawn values. OnUpdate then animates toward the targets. Callers pass the slots in the
    /// order white, yellow, addyellow, blue, fifth.
    /// </summary>
    private void SetHpInfo(float totalHp, float whiteHp, float yellowHp, float addyellowHp, float blueHp, float unknownHp)
    {
        // All three bar layers share one maximum so that their segments line up.
        m_HpBarBg.MaxHp = Mathf.CeilToInt(totalHp);
        m_HpBarFrame.MaxHp = Mathf.CeilToInt(totalHp);
        m_HpBar.MaxHp = Mathf.CeilToInt(totalHp);


        if (unknownHp != 0)
        {
            Logger.Log("-------------------------------蓝甲：{0}", unknownHp);

        }

        m_CurHp = whiteHp + yellowHp + addyellowHp + blueHp + unknownHp;

        // The text jumps to the target total at once. When an animation runs, OnUpdate then
        // overwrites it each frame with the drawn sum.
        SetHpInfo(m_CurHp, totalHp);

        // Any slot whose target changed restarts the ramp, so a new hit during an animation begins
        // again with small steps.
        if (m_ChangeHpList[0] != whiteHp)
        {
            m_HpChangeTime = 0;
        }
        if (m_ChangeHpList[1] != blueHp)
        {
            m_HpChangeTime = 0;
        }
        if (m_ChangeHpList[2] != yellowHp)
        {
            m_HpChangeTime = 0;
        }

        if (m_ChangeHpList[3] != unknownHp)
        {
            m_HpChangeTime = 0;
        }

        if (m_ChangeHpList[4] != unknownHp)
        {
            m_HpChangeTime = 0;
        }

        // Stored in the order the parameters were given, which is the slot order that
        // SetBarProgress and OnUpdate expect.
        m_ChangeHpList[0] = whiteHp;
        m_ChangeHpList[1] = yellowHp;
        m_ChangeHpList[2] = addyellowHp;
        m_ChangeHpList[3] = blueHp;
        m_ChangeHpList[4] = unknownHp;



        // Target total minus drawn total. For example, drawn 150 and new target 120 give -30,
        // which OnUpdate animates as damage.
        m_ChangeHpDelta = GetCurHp() - GetTempHp();

        m_boolchange = GetChangeHp() > 0;
        // A zero total change can still move value between slots. For example, drawn
        // [100,50,0,0,0] with target [120,30,0,0,0] gives a delta of 0 but a per-slot change of
        // 40. OnUpdate animates only a non-zero delta, so the bar is redrawn to the targets here.
        if (m_ChangeHpDelta == 0 && m_boolchange)
        {
            SetBarProgress(m_ChangeHpList[0], m_ChangeHpList[1], m_ChangeHpList[2], m_ChangeHpList[3], m_ChangeHpList[4], WatchManager.singleton.watchHero.heroData.MaxLife);
        }

        m_LastChangeHpDelta = m_ChangeHpDelta;
    }
    
    /// <summary>
    /// Writes the five slot values to the bar, rounded up. When the white part loses whole
    /// HpDelta-sized chunks, it plays a reduce effect for each lost chunk. maxHp is used only to
    /// skip those effects when white equals the maximum.
    /// </summary>
    private void SetBarProgress(float whiteHp, float yellowHp, float addyellowhp, float blueHp, float unknownHp, float maxHp)
    {
        // Chunk counts round up. For example, with HpDelta 25, white 100 gives 4 and a new value
        // of 60 gives ceil(2.4)=3, so one effect plays, for chunk 4.
        int lastWhiteNum = Mathf.CeilToInt(m_HpBar.WhiteHp / (float)m_HpBar.HpDelta);
        int curWhiteNum = Mathf.CeilToInt(whiteHp / m_HpBar.HpDelta);
        if (lastWhiteNum>curWhiteNum&&whiteHp!=maxHp)
        {
            for (int i = lastWhiteNum; i > curWhiteNum; i--)
            {
                HeadHp.ShowReduceEff(i, false, m_HpBar, 222f);
            }
        }

        m_HpBar.WhiteHp = Mathf.CeilToInt(whiteHp);
        m_HpBar.BlueHp = Mathf.CeilToInt(blueHp);
        m_HpBar.YellowHp = Mathf.CeilToInt(yellowHp);
        m_HpBar.AddYellowHp = Mathf.CeilToInt(addyellowhp);
        m_HpBar.DarkBlueHp = Mathf.CeilToInt(unknownHp);
    }

    /// <summary>
    /// Sum of the drawn slots, that is, what the bar currently shows.
    /// </summary>
    private float GetTempHp()
    {
        return m_CurHpList[0] + m_CurHpList[1] + m_CurHpList[2] + m_CurHpList[3] + m_CurHpList[4];
    }

    /// <summary>
    /// Sum of the target slots.
    /// </summary>
    private float GetCurHp()
    {
        return m_ChangeHpList[0] + m_ChangeHpList[1] + m_ChangeHpList[2] + m_ChangeHpList[3] + m_ChangeHpList[4];
    }

    /// <summary>
    /// Total absolute per-slot difference between targets and drawn values. It is non-zero even
    /// when gains and losses cancel out in the totals.
    /// </summary>
    private float GetChangeHp()
    {
        float num = 0;
        for (int i = 0; i < 5; i++)
        {
            num += Mathf.Abs(m_ChangeHpList[i] - m_CurHpList[i]);
        }
        return num;
    }

    /// <summary>
    /// Updates m_CurHp and the "current / max" text, with both numbers rounded up.
    /// </summary>
    private void SetHpInfo(float curHp, float maxHp)
    {
        m_CurHp = curHp;

        string format = "{0}<size=14> <color=#45DFA9FF>/</color> {1}</size>";
        m_HpText.text = string.Format(format, Mathf.CeilToInt(curHp), Mathf.CeilToInt(maxHp));
    }

    /// <summary>
    /// Runs each frame. It first polls the watched hero's CurLife and, when the hero is alive and
    /// the value changed, passes the five live slots to SetHpInfo. A change while dead is not
    /// recorded in m_lastLife, so it is picked up after the hero is alive again. It then moves the
    /// drawn slots toward the targets one slot at a time.
    /// </summary>
    private void OnUpdate()
    {
        if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null)
        {
            if (m_lastLife != WatchManager.singleton.watchHero.heroData.CurLife)
            {
                if (WatchManager.singleton.watchHero.heroData.alive)
                {
                    m_lastLife = WatchManager.singleton.watchHero.heroData.CurLife;
                    List<LifeInfo> list = WatchManager.singleton.watchHero.heroData.lifeInfo;
                    SetHpInfo(WatchManager.singleton.watchHero.heroData.maxLife, list[0].life, list[1].life, list[2].life, list[3].life, list[4].life);
                }
            }
        }
        // The step grows with time since the last target change: step = |delta| * min(t/0.1, 1),
        // added every frame. For example, with delta 100 at t=0.05 s a frame adds 50; from 0.1 s
        // on, each frame adds the whole 100 and the slot clamp stops any overshoot.
        if (m_ChangeHpDelta != 0 && WatchManager.singleton.watchHero!=null)
        {
            m_HpChangeTime += Time.deltaTime;
            float changeHp = Mathf.Abs(m_ChangeHpDelta) * Mathf.Min(m_HpChangeTime / 0.1f, 1);
            bool changeValue = false;
            // Healing fills slot 0 first, then 2, 1, 3, 4. changeValue limits work to one slot per
            // frame unless a slot reaches its target and clears the flag.
            if (m_ChangeHpDelta > 0)
            {

                if (m_ChangeHpList[0] != m_CurHpList[0])
                {
                    changeValue = true;
                    m_CurHpList[0] += changeHp;
                    // If slot 0 overshoots, the overflow becomes the step for the next slot and
                    // the flag is cleared, so the leftover heal moves on to the next slot in the
                    // same frame.
                    if (m_CurHpList[0] > m_ChangeHpList[0])
                    {
                        changeValue = false;
                        changeHp = m_CurHpList[0] - m_ChangeHpList[0];
                        m_CurHpList[0] = m_ChangeHpList[0];
                    }
                }

                if (m_ChangeHpList[2] != m_CurHpList[2] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[2] += changeHp;
                    // Slot 2 clamps but keeps changeValue set, so the later slots wait for the
                    // next frame.
                    if (m_CurHpList[2] > m_ChangeHpList[2])
                    {
                        m_CurHpList[2] = m_ChangeHpList[2];
                    }
                }


                if (m_ChangeHpList[1] != m_CurHpList[1] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[1] += changeHp;
                    if (m_CurHpList[1] > m_ChangeHpList[1])
                    {
                        changeValue = false;
                        m_CurHpList[1] = m_ChangeHpList[1];
                    }
                }
                if (m_ChangeHpList[3] != m_CurHpList[3] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[3] += changeHp;
                    if (m_CurHpList[3] > m_ChangeHpList[3])
                    {
                        changeValue = false;
                        m_CurHpList[3] = m_ChangeHpList[3];
                    }
                }

                if (m_ChangeHpList[4] != m_CurHpList[4] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[4] += changeHp;
                    if (m_CurHpList[4] > m_ChangeHpList[4])
                    {
                        changeValue = false;
                        m_CurHpList[4] = m_ChangeHpList[4];
                    }
                }
                // Ends the animation when no slot needed work, or when the last slot handled in
                // this frame reached its target.
                if (!changeValue)
                {
                    m_ChangeHpDelta = 0;
                }
            }
            else if (m_ChangeHpDelta < 0)
            {
                if (m_ChangeHpList[1] != m_CurHpList[1] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[1] -= changeHp;
                    if (m_CurHpList[1] < m_ChangeHpList[1])
                    {
                        changeValue = false;
                        changeHp = m_ChangeHpList[1] - m_CurHpList[1];
                        m_CurHpList[1] = m_ChangeHpList[1];
                    }
                }

                if (m_ChangeHpList[2] != m_CurHpList[2] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[2] -= changeHp;
                    if (m_CurHpList[2] < m_ChangeHpList[2])
                    {
                        changeValue = false;
                        changeHp = m_ChangeHpList[2] - m_CurHpList[2];
                        m_CurHpList[2] = m_ChangeHpList[2];
                    }
                }

                if (m_ChangeHpList[0] != m_CurHpList[0] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[0] -= changeHp;
                    if (m_CurHpList[0] < m_ChangeHpList[0])
                    {
                        m_CurHpList[0] = m_ChangeHpList[0];
                    }
                }

                if (m_ChangeHpList[3] != m_CurHpList[3] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[3] -= changeHp;
                    if (m_CurHpList[3] < m_ChangeHpList[3])
                    {
                        m_CurHpList[3] = m_ChangeHpList[3];
                    }
                }

                if (m_ChangeHpList[4] != m_CurHpList[4] && !changeValue)
                {
                    changeValue = true;
                    m_CurHpList[4] -= changeHp;
                    if (m_CurHpList[4] < m_ChangeHpList[4])
                    {
                        m_CurHpList[4] = m_ChangeHpList[4];
                    }
                }
                if (!changeValue)
                {
                    m_ChangeHpDelta = 0;
                }
            }
            // Redraws the bar and the text from the drawn values on every animated frame, with the
            // hero's MaxLife as the maximum.
            SetBarProgress(m_CurHpList[0], m_CurHpList[1], m_CurHpList[2], m_CurHpList[3], m_CurHpList[4], WatchManager.singleton.watchHero.heroData.MaxLife);
            SetHpInfo(m_CurHpList[0] + m_CurHpList[1] + m_CurHpList[2] + m_CurHpList[3] + m_CurHpList[4],
                WatchManager.singleton.watchHero.heroData.MaxLife);
        }
    }

    #endregion

    #region skill
    /// <summary>
    /// Rebuilds the skill icons for the watched hero. Old item objects are destroyed first, so
    /// switching heroes does not stack icons. Skill2, Skill5 (or a weapon fallback) and Skill1 each
    /// become an item at a fixed offset, and Skill3 only sets the full-charge icon. Returns without
    /// touching the items when there is no watched hero or config.
    /// </summary>
    private void InitHeroSkillInfo()
    {
        ConfigHeroLine heroLine;
        if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.heroCfg != null )
        {
            heroLine = ConfigManager.GetConfig<ConfigHero>().GetLine(WatchManager.singleton.watchHero.heroCfg.ID);
        }
        else
        {
            return;
        }

        foreach (SkillUIItem item in m_SkillItemList)
        {
            Object.Destroy(item.skillItemGo);
        }
        m_SkillItemList.Clear();

        if (heroLine != null)
        {

            if (heroLine.Skill2 > 0)
            {
                // Each item is keyed by its skillID, which is how cooldown and energy events find
                // it later.
                SkillUIItem comItem = new SkillUIItem(m_SkillItemTrans, ConfigManager.GetConfig<ConfigSSkill>().GetLine(heroLine.Skill2), "E", new Vector3(45, -45, 0), "skillitem1");
                m_SkillItemList.Add(comItem);
            }
            if (heroLine.Skill5 > 0)
            {
                SkillUIItem comItem = new SkillUIItem(m_SkillItemTrans, ConfigManager.GetConfig<ConfigSSkill>().GetLine(heroLine.Skill5), "RMB", new Vector3(135, -45, 0), "skillitem2");
                m_SkillItemList.Add(comItem);
            }
            else
            {
                // Without a Skill5, the slot shows the current weapon's Bullet2 instead, but only
                // when that weapon belongs to this hero, the hero id is not 1010, and the bullet
                // has a positive ClipType. The loop stops at the first matching weapon, so cbl
                // holds at most one entry.
                ConfigBulletLine bulletLineConfig = null;
                ConfigWeapon weaponConfig = ConfigManager.GetConfig<ConfigWeapon>();
                List<ConfigBulletLine> cbl = new List<ConfigBulletLine>(3);
                foreach(ConfigWeaponLine confLine in weaponConfig.m_dataArr)
                {
                    if (confLine.HeroID == WatchManager.singleton.watchHero.heroCfg.ID
                        && confLine.HeroID != 1010
                        && confLine.ID == WatchManager.singleton.watchHero.weaponMgr.curWeapon.id)
                    {

                        bulletLineConfig = ConfigManager.GetConfig<ConfigBullet>().GetLine(confLine.Bullet2);
                        if (bulletLineConfig == null || bulletLineConfig.ClipType <= 0)
                        {
                            //NO second skill config or impossible condition
                            break;
                        }
                        cbl.Add(bulletLineConfig);
                        break;
                    }
                }
                foreach (var confLine in cbl)
                {
                    SkillUIItem comItem = new SkillUIItem(m_SkillItemTrans,confLine, new Vector3(135, -45, 0), "skillitem2");
                    m_SkillItemList.Add(comItem);
                }
            }

            if (heroLine.Skill3 > 0)
            {
                if (ConfigManager.GetConfig<ConfigSSkill>().GetLine(heroLine.Skill3) != null)
                {
                    // If the Skill3 line is missing, m_PowerSkillIcon keeps whatever was set for
                    // the previous hero.
                    m_PowerSkillIcon = ConfigManager.GetConfig<ConfigSSkill>().GetLine(heroLine.Skill3).SkillIcon;
                }
                
                if(m_ChargingDoneIcon != null)
                {
                    // The sprite is cleared before the new one is set.
                    ExtendFuncHelper.SetSprite(m_ChargingDoneIcon, null);
                    ExtendFuncHelper.SetSprite(m_ChargingDoneIcon,ResourceManager.LoadSprite("SkillIcon", m_PowerSkillIcon));
                }
            }

            if (heroLine.Skill1 > 0)
            {
                SkillUIItem comItem = new SkillUIItem(m_SkillItemTrans, ConfigManager.GetConfig<ConfigSSkill>().GetLine(heroLine.Skill1), "Shift", new Vector3(-195, 340, 0), "skillitem3");
                m_SkillItemList.Add(comItem);
            }
        }

    }


    /// <summary>
    /// Converts the watched hero's power into a percent of its Skill3 UsePower. For example, 450 of
    /// 600 gives 75: both bars fill to 0.75 and the text shows 75 at size 24. A missing skill or a
    /// zero UsePower leaves the percent at 0. At 100 or more it shows 100, swaps to the charge-done
    /// objects and starts the power effect once.
    /// </summary>
    private void SetChargePowerInfo(float power)
    {
        if (WatchManager.singleton.watchHero == null || WatchManager.singleton.watchHero.heroCfg == null)
        {
            return;
        }

        float percent = 0;
        TDSSKillInfo skillData = ConfigManager.GetConfig<ConfigSSkill>().GetLine(WatchManager.singleton.watchHero.heroCfg.Skill3);
        if (skillData != null && skillData.UsePower != 0)
        {
            percent = power / (float)skillData.UsePower * 100;
        }

        // The charging and done roots are toggled by an approximate 100, so a float value just
        // under 100 still counts as full.
        m_ChargingBar.transform.parent.gameObject.TrySetActive(!Mathf.Approximately(percent, 100));
        m_ChagringDoneGo.gameObject.TrySetActive(Mathf.Approximately(percent, 100));

        // A drop from the last value means the charge was spent. This hides the done visuals and
        // re-arms the effect for the next full charge.
        if (percent < m_LastPercent)
        {
            m_StartEffectSlot.gameObject.TrySetActive(false);
            m_powerGo.TrySetActive(false);
            m_chargeGo.TrySetActive(true);
            hasEffectPlay = false;
        }
        m_ChargingBar.fillAmount = Mathf.Clamp01(percent / 100f);

        m_powerbar.fillAmount = Mathf.Clamp01(percent / 100f);
        if (percent < 10)
        {
            string format = "{0}<color=#ffff00><size=12>%</size></color>";
            m_ChargingPercent.fontSize = 34;
            m_ChargingPercent.text = (string.Format(format, Mathf.FloorToInt(percent)));
            hasEffectPlay = false;
        }
        else if (percent < 100)
        {
            string format = "<size=24>{0}<color=#ecd04c><size=12>%</size></color></size>";
            m_ChargingPercent.fontSize = 24;
            m_ChargingPercent.text = (string.Format(format, Mathf.FloorToInt(percent)));
            hasEffectPlay = false;
        }
        else if (percent >= 100)
        {
            string format = "<size=24>{0}<color=#ecd04c><size=12>%</size></color></size>";
            m_ChargingPercent.fontSize = 24;
            m_ChargingPercent.text = (string.Format(format, 100));
            ShowPowerEffect();
            hasEffectPlay = true;
            m_powerGo.TrySetActive(true);
            m_chargeGo.TrySetActive(false);
        }

        // Only on the call where the percent first reaches 100, the start-effect slot appears for
        // 0.5 s and is then hidden by the timer.
        if (Mathf.Approximately(percent, 100) && !Mathf.Approximately(m_LastPercent, 100))
        {
            m_StartEffectSlot.gameObject.TrySetActive(true);
            
            TimerManager.SetTimeOut(0.5f, () => { m_StartEffectSlot.gameObject.TrySetActive(false); });
        }
        m_LastPercent = percent;
    }

    /// <summary>
    /// Shows the start-effect slot and plays the full-charge effect. It is created the first time
    /// and replayed afterwards. It does nothing while hasEffectPlay is set, which
    /// SetChargePowerInfo clears whenever the percent is below 100.
    /// </summary>
    private void ShowPowerEffect()
    {
        if (hasEffectPlay)
        {
            return;
        }
        m_StartEffectSlot.gameObject.TrySetActive(true);

        if (m_PowerStartEffect == null)
        {
            m_PowerStartEffect = UIEffect.ShowEffect(m_StartEffectSlot, "UI4_anniu_zhongjijineng", Vector3.zero);
        }
        else
        {
            m_PowerStartEffect.Play();
        }
    }
    private void SetSkillCD(int skillID, int cd)
    {
        SkillUIItem skillItem = GetSkillItem(skillID);
        if (skillItem != null)
            skillItem.SetCD(cd);
    }
    private void SkillEnergyChange(int skillID,int energy)
    {
        SkillUIItem skillItem = GetSkillItem(skillID);
        if (skillItem != null)
            skillItem.SetEnergy(energy);
    }
    /// <summary>
    /// Linear search that returns the first item with a matching skillID, or null. The callers
    /// ignore ids that have no item.
    /// </summary>
    private SkillUIItem GetSkillItem(int id)
    {
        for (int i = 0; i < m_SkillItemList.Count; i++)
        {
            if (m_SkillItemList[i].skillID == id)
                return m_SkillItemList[i];
        }
        return null;
    }

    /// <summary>
    /// Starts the matching item's cooldown using SetCD's own default, with no time passed in.
    /// </summary>
    private void SetBulletCD(int bulletID)
    {
        SkillUIItem skillItem = GetSkillItem(bulletID);
        if (skillItem != null)
            skillItem.SetCD();
    }
    #endregion

    #region contribution
    //for contributeInfo
    private ContributeInfo GetContrbuteInfoThenMove()
    {
		// Every entry still animating is recovered before the ring advances. This index requires
		// the list to hold at least MAX_KILL_INFO_SHOW entries.
		for (int i = 0; i < m_contributeInfoInfoList.Count; i++)
        {
			if (!m_contributeInfoInfoList[i].IsComplete)
            {
				m_contributeInfoInfoList[i].Recovery();
            }
        }

		// Advances and wraps the index, so it runs 1, 2, 3, 0, 1 and so on.
		++m_contributeInfoCurrentIndex;
		if (m_contributeInfoCurrentIndex >= MAX_KILL_INFO_SHOW)
        {
			m_contributeInfoCurrentIndex = 0;
        }
		return m_contributeInfoInfoList[m_contributeInfoCurrentIndex];
    }

    private void InitContributeInfoUI()
    {
    }

    /// <summary>
    /// Each frame it refreshes the fire-power slider from fightContribute, and then takes at most
    /// one queued record and one queued string. A burst of entries is therefore spread over several
    /// frames.
    /// </summary>
    private void UpdateContributeInfo()
    {
        if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.heroData != null)
        {
            // 350 is the contribution that fills the slider.
            SetFirePower((int)WatchManager.singleton.watchHero.heroData.fightContribute, 350);
        }

        if (contributeDataList.Count > 0)
        {
            p_data_contribute value = contributeDataList[0];
            ContributeInfo currentContributeInfo = GetContrbuteInfoThenMove();
            if (currentContributeInfo != null)
            {
                currentContributeInfo.SetInfo(value);
                contributeDataList.Remove(value);
            }
        }

        if (contributeStringList.Count > 0)
        {
            string value = contributeStringList[0];
            ContributeInfo currentContributeInfo = GetContrbuteInfoThenMove();
            if (currentContributeInfo != null)
            {
                currentContributeInfo.SetInfo(value, false);
                contributeStringList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Sets the slider to power / maxPower, capped at 1. For example, 175 of 350 gives 0.5 and 500
    /// gives 1. The handle is hidden only at exactly 0.
    /// </summary>
    private void SetFirePower(int power, int maxPower)
    {
        float v = (float)power / (float)maxPower;
        m_powerSlider.value = Mathf.Min(v, 1);
        if (power == 0)
        {
            m_sliderHandle.gameObject.TrySetActive(false);
        }
        else
        {
            m_sliderHandle.gameObject.TrySetActive(true);
        }
        // From 250 on, the two head effects show. Each is created on first use and replayed only
        // if its object is inactive, so it does not restart every frame. Below 250 both are
        // hidden.
        if (power >= 250)
        {

            if (contributeEffect == null)
            {
                contributeEffect = UIEffect.ShowEffectAfter(m_headEffectTran, "UI_huoliquankai_touxiang02", new Vector3(38f, 35f, 0f));
            }
            else if(contributeEffect.m_goEffect != null && !contributeEffect.m_goEffect.activeSelf)
            {
                contributeEffect.Play();
            }

            if (contributeEffect2 == null)
            {
                contributeEffect2 = UIEffect.ShowEffectBefore(m_headEffectTran, "UI_huoliquankai_touxiang01", new Vector3(38f, 35f, 0f));
            }
            else if (contributeEffect2.m_goEffect != null && contributeEffect2.m_goEffect != null && !contributeEffect2.m_goEffect.activeSelf)
            {
                contributeEffect2.Play();
            }
        }
        else
        {
            if (contributeEffect != null)
            {
                contributeEffect.Hide();

            }
            if (contributeEffect2 != null)
            {
                contributeEffect2.Hide();
            }
        }
    }

    #endregion
}
