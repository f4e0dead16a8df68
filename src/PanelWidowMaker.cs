/*
 * HUD panel that shows a scope crosshair and a countdown bar for buff 10053. Init and the
 * hero_change and watch_switch_to_hero events all go through OnHeroChange. OnHeroChange subscribes
 * OnShowGunScope to game_show_gunscope only while the relevant hero has config ID 1005; otherwise
 * it unsubscribes and hides the crosshair. Update runs each frame on its own and fills the bar
 * from the IRSearchEnemySkill start time of the watched or main hero that holds the buff.
 */
using UnityEngine;
using UnityEngine.UI;
using 졶;

class PanelWidowMaker : BasePanel
{
    private GameObject m_sightCrossHair;
    private Image m_progress;
    private GameObject m_progressGo;

    /// <summary>
    /// Read once when the panel is constructed, dividing the config Time by 1000 (e.g. 6000 gives
    /// 6), so ConfigManager must already be loaded by then.
    /// </summary>
    private float totalBuffTime = ConfigManager.GetConfig<ConfigBuff>().GetLine(10053).Time/1000f;

    private const int HeroId = 1005;
    public PanelWidowMaker()
    {
        SetPanelPrefabPath("widowMaker");
    }

    public override void Init()
    {
        m_sightCrossHair = m_tran.Find("sightCrosshair").gameObject;
        m_progress = m_tran.Find("progress/progress").GetComponent<Image>();
        m_progressGo = m_tran.Find("progress").gameObject;
        // Stays hidden until Update finds a hero with the buff.
        m_progressGo.TrySetActive(false);

        // The same condition OnHeroChange checks decides whether the watched hero or the main hero
        // sets the initial subscription.
        if (global::졶.젗.졒졆.젣())
        {
            OnHeroChange(WatchManager.singleton.watchHero);
        }
        else
        {
            OnHeroChange(HeroMain.singleton);
        }
    }
    public override void InitEvent()
    {
        AddEventListener<HeroBase>("hero_change", OnHeroChange);
        AddEventListener<HeroBase>("watch_switch_to_hero", OnHeroChange);
    }

    private void AddOrRemoveGunScopeEvent(bool isAddOrRemove)
    {
        GameDispatcher.AddOrRemoveEventListener<int>("game_show_gunscope", OnShowGunScope, isAddOrRemove);
        // Unsubscribing also calls the handler with 0, which hides the crosshair so it cannot stay
        // visible after the listener is gone.
        if (isAddOrRemove == false) //要反初始化
        {
            OnShowGunScope(0);
        }
    }
    public override void OnShow(){}
    public override void OnHide() { }
    public override void OnBack() { }
    public override void OnDestroy() { }

    public override void Update()
    {
        HeroBase hero = null;
        // The watched hero takes priority, but only in first-person watch view; otherwise the main
        // hero is checked.
        if (WatchManager.singleton != null && WatchManager.singleton.isFV && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.HasBuff(10053))
        {
            hero = WatchManager.singleton.watchHero;
        }
        else if (HeroMain.singleton != null && HeroMain.singleton.HasBuff(10053))
        {
            hero = HeroMain.singleton;
        }

        if (hero != null)
        {
            var skill = hero.skillMgr.GetSkill<IRSearchEnemySkill>();
            if (skill != null)
            {
                m_progressGo.TrySetActive(true);
                var configBuff = ConfigManager.GetConfig<ConfigBuff>().GetLine(10053);
                // Remaining time is start + duration - now; e.g. started at 100 s with a 6 s buff,
                // at 103 s the bar fills to 3/6 = 0.5, and from 106 s on it hides.
                float showTime = skill.startTime + totalBuffTime -Time.realtimeSinceStartup;
                if (showTime > 0)
                {
                    m_progress.fillAmount = showTime/totalBuffTime;
                }
                else
                {
                    m_progressGo.TrySetActive(false);
                }
            }
            else
            {
                m_progressGo.TrySetActive(false);
            }
        }
        else
        {
            m_progressGo.TrySetActive(false);
        }
    }
    private void OnShowGunScope(int zoomMode)
    {
        if (m_sightCrossHair == null) return;

        // Only positive zoom modes show the crosshair; zero and negative values both hide it.
        if (zoomMode == 0)
        {
            m_sightCrossHair.TrySetActive(false);
        }
        else if (zoomMode > 0)
        {
            // 显示
            m_sightCrossHair.TrySetActive(true);
        }
        else if (zoomMode < 0)
        {
            // 隐藏
            m_sightCrossHair.TrySetActive(false);
        }
    }

    private void OnHeroChange(HeroBase hero)
    {
        if (global::졶.젗.졒졆.젣())
        {
            // The hero must be the one being watched and have config ID 1005; any other hero
            // unsubscribes.
            if (WatchManager.singleton.watchHero != null && hero.id == WatchManager.singleton.watchHero.id && hero.heroCfg.ID == PanelWidowMaker.HeroId)
            {
                AddOrRemoveGunScopeEvent(true);
            }
            else
            {
                AddOrRemoveGunScopeEvent(false);
            }
        }
        else
        {
            // Events for heroes that are not HeroMain, or that have no config, are ignored and
            // leave the subscription as it was.
            if (hero is HeroMain && hero.heroCfg != null)
            {
                if (hero.heroCfg.ID == PanelWidowMaker.HeroId)
                {
                    AddOrRemoveGunScopeEvent(true);
                }
                else
                {
                    AddOrRemoveGunScopeEvent(false);
                }
            }
        }
    }
}
