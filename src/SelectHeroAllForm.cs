/*
 * Builds the entries of a hero selection grid and the weapon entry shown for the chosen hero.
 * HeroItem binds the child widgets of a hero button and loads its type, portrait and free badges.
 * It then sets a lock state from permanent or timed ownership, weekly-free status, any active
 * experience time, and whether the current play model allows the hero. UpdateExperice can be
 * called again later to refresh the badges and lock state, and IsOpen reads the result.
 * ItemSelectHeroWeaponItem shows a weapon by skin id, with its name and clip size taken from the
 * selected hero's weapon config.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 英雄基类
/// </summary>
public class HeroItem
{
    public enum LockState
    {
        Open,      // 开放
        NotBuy,    // 未购买
        Limit,     // 未开放
    }

    /** 英雄姓名 */
    public string name;
    /** 按钮 */
    public Button button;
    /** 头像 */
    public Image icon;
    /** 限时免费 */
    public Image imgWeekFree;
    /** 体验卡中拥有 */
    public GameObject imgExperice;
    /** 体验卡中使用效果 */
    public GameObject imgUseExperice;
    /** 未拥有 */
    public Image imgLock;
    /** 当前英雄状态 */
    public LockState lockState;

    protected Transform chosenImg;

    public ConfigHeroLine config;

    /** button的背景 */
    protected Transform clickBg;

    protected Text nameText;

    protected Image iconType;

    /// <summary>
    /// 皮肤
    /// </summary>
    public ConfigItemHeroSkinLine heroSkinConfig;


    /// <summary>
    /// 构造函数
    /// </summary>
    public HeroItem(GameObject go, ConfigHeroLine config)
    {
        // The prefab needs children at these exact paths, because a missing one makes the chained
        // GetComponent call fail.
        this.button = go.GetComponent<Button>();
        name = config.DispName;
        chosenImg = go.transform.FindChild("Image");
        icon = go.transform.FindChild("IconAnchor/Icon").GetComponent<Image>();
        iconType = go.transform.FindChild("IconType").GetComponent<Image>();
        imgWeekFree = go.transform.FindChild("imgWeekFree").GetComponent<Image>();
        imgExperice = go.transform.FindChild("imgHaveExperice").gameObject;
        imgUseExperice = go.transform.FindChild("imgUsedExperice").gameObject;
        imgLock = go.transform.FindChild("imgLock").GetComponent<Image>();
        // The sprite name is the numeric hero type appended to a prefix, so Type 2 loads
        // "heroTypeSmall_2".
        iconType.SetSprite(ResourceManager.LoadSprite("Common2", "heroTypeSmall_" + config.Type));
        lockState = LockState.Open;
        clickBg = go.transform.FindChild("ClickBg");
        nameText = go.transform.FindChild("TextBg/Text").GetComponent<Text>();
        nameText.text = config.DispName;
        this.config = config;
        // config must be assigned before this call, since RefreshHeroSkin reads config.ID.
        RefreshHeroSkin();
        icon.SetSprite(ResourceManager.LoadSprite("Role", config.Icon));

        bool isWeekFree = ItemDataManager.IsWeekFree(config.ID);
        imgWeekFree.enabled = isWeekFree;
        // A player whose quick-game honor is at or below the configured newcomer score gets the
        // new-player free sprite. This only picks the sprite, because visibility was set just
        // above.
        if (PlayerInfoModel.honor_quick_game <= ConfigMisc.GetInt("free_hero_newer_score"))
        {
            imgWeekFree.SetSprite(ResourceManager.LoadSprite("Common2", "iconNewFree"));
        }
        else
        {
            imgWeekFree.SetSprite(ResourceManager.LoadSprite("Common2", "iconweekFree"));
        }
        // This runs last because it needs config and every image field assigned above.
        UpdateExperice();
    }


    /// <summary>
    /// 更新英雄体验卡信息
    /// </summary>
    public void UpdateExperice()
    {
        bool isWeekFree = ItemDataManager.IsWeekFree(config.ID);
        bool inExperice = false;
        //玩家没有永久拥有这个英雄 并且 玩家有英雄的体验卡道具
        p_item p = ItemDataManager.GetItemHeroByID(config.ID);
        // Permanent ownership is an item with time_limit 0. It hides both experience badges and
        // the lock, then returns early, so lockState keeps its previous value (Open after
        // construction).
        if (p != null && p.time_limit == 0)
        {
            ExtendFuncHelper.TrySetActive(imgExperice, false);
            ExtendFuncHelper.TrySetActive(imgUseExperice, false);
            imgLock.enabled = false;
            return;
        }
        if (p == null || p.time_limit != 0)
        {
            int id = this.config.ID;
            // Remaining time is the experience expiry stamp minus now. For example, 1000 - 940 =
            // 60, which is above 0, so the experience is in use.
            int remainingTime = ItemDataManager.GetExperienceTime(id) - TimeUtil.GetNowTimeStamp();//剩余时间
            if (remainingTime > 0)//使用中
            {
                inExperice = true;
            }
        }
        // The "has experience card" badge needs three things: the hero is not weekly free, no hero
        // item is held (timed or not), and an experience item is found for this hero.
        bool showExpericeIcon = !isWeekFree && ItemDataManager.GetItemHeroByID(config.ID) == null && ItemDataManager.GetItemExpericeByID(config.ID, 1) != null;

        // The two badges never show together: an active experience shows the in-use badge and
        // hides the owned-card badge.
        ExtendFuncHelper.TrySetActive(imgExperice, showExpericeIcon && !inExperice);
        ExtendFuncHelper.TrySetActive(imgUseExperice, inExperice);
        //体验期间请隐藏未拥有图标
        if (inExperice)
        {
            imgLock.enabled = false;
        }
        // Only NotBuy shows the lock icon; Limit instead dims the portrait to 30% alpha.
        lockState = GetHeroLockState(config.ID);
        imgLock.enabled = lockState == LockState.NotBuy;
        if (lockState == LockState.Limit)
        {
            icon.color = new Color(1, 1, 1, 0.3f);
        }
        else
        {
            icon.color = Color.white;
        }
    }

    private void RefreshHeroSkin()
    {
        int skinId = ItemDataManager.GetHeroSkinItemId(config.ID);
        heroSkinConfig = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(skinId);
    }

    private LockState GetHeroLockState(int heroId)
    {
        BasePlayModel playModel = global::졶.WorldManager.singleton.GetPlayModel();

        bool isWeekFree = ItemDataManager.IsWeekFree(config.ID);
        bool inExperice = false;
        p_item p = ItemDataManager.GetItemHeroByID(config.ID);
        // This repeats the experience-time check from UpdateExperice, so the state can be computed
        // on its own.
        if (p == null || p.time_limit != 0)
        {
            int id = this.config.ID;
            int remainingTime = ItemDataManager.GetExperienceTime(id) - TimeUtil.GetNowTimeStamp();//剩余时间
            if (remainingTime > 0)//使用中
            {
                inExperice = true;
            }
        }

        // The play-model restriction is tested first, so an owned hero that the mode disallows
        // becomes Limit rather than Open.
        if (!playModel.CanSelectHero(heroId))
        {
            return LockState.Limit;
        }
        else if (!(ItemDataManager.IsHasItemHero(config.ID) || isWeekFree || inExperice))
        {
            return LockState.NotBuy;
        }
        return LockState.Open;
    }

    public bool IsOpen()
    {
        return lockState == LockState.Open;
    }

    public void SetSelected(bool isSelected)
    {
        // Selecting also plays the hero's selection sound at fight volume; deselecting only hides
        // the highlight.
        chosenImg.gameObject.TrySetActive(isSelected);
        if (isSelected)
            SoundManager.Instance.PlayUISound(config.SelectHeroSound, AudioManager.FightSoundVolume);
    }

    public void SetHeadGray(bool isGray)
    {
        Util.SetGoGrayShader(icon.gameObject, isGray);
    }
}

/// <summary>
/// 英雄出场时武器的item
/// </summary>
public class ItemSelectHeroWeaponItem : ItemRender
{
    private Image icon;
    private Text nameText;
    private Text num;

    public override void Awake()
    {
        icon = m_tran.Find("Icon").GetComponent<Image>();
        nameText = m_tran.Find("Name").GetComponent<Text>();
        num = m_tran.Find("Num").GetComponent<Text>();
    }

    protected override void OnSetData(object data)
    {
        // data must be a boxed int weapon id, otherwise the cast throws.
        int weaponId = (int)data;
        ConfigItemWeaponSkinLine weaponSkinLine = ItemDataManager.GetItem(weaponId) as ConfigItemWeaponSkinLine;
        if (weaponSkinLine == null)
        {
            Logger.Error("无此物品 id = " + weaponId);
            return;
        }

        // The name and clip size come from the weapon config of the hero in
        // PanelSelectHero.m_SelectedId; only the icon comes from the skin item.
        ConfigWeaponLine weaponLine = SGlobalConfig.GetHeroWeaponCfg(PanelSelectHero.m_SelectedId, 1);

        nameText.text = weaponLine.DispName;
        icon.SetSprite(ResourceManager.LoadIcon(weaponSkinLine.Icon));
        // A ClipSize of -1 hides the ammo count.
        num.gameObject.TrySetActive(weaponLine.ClipSize != -1);
        // For ClipSize 30 this shows "30", then a smaller green "/" and "30".
        num.text = string.Format("{0}<size=20><color=#00ff00>/</color>{0}</size>", weaponLine.ClipSize);
    }
}
