/*
 * Runs the HUD energy counter and fire-type toggle for Zarya (hero config 1010), shown for the
 * local Zarya or a Zarya watched first-person. Energy increases show at once in EnergyChange.
 * Update counts the displayed value down one point per interval, and each local attack postpones
 * the next step by a configured delay. The T key and the buttons switch the static IsLine mode.
 * For the local Zarya, they also send a bullet-change request. The fire-type container is kept
 * hidden whenever the hero changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelZarya : BasePanel
{ 
    public PanelZarya()
    {
        SetPanelPrefabPath("zarya");
    }
    //整个部分
    private GameObject m_fireType;

    private GameObject m_goIsLine;
    private GameObject m_goIsBoom;

    private Text m_energyTxt;

    /// <summary>
    /// This is a static field, so line or boom mode is shared across panel instances and readable
    /// without one. true means line mode.
    /// </summary>
    public static bool IsLine = true;

    private static int MyHeroId = 1010;

    /// <summary>
    /// Seconds per one point of decay. For example, a config of 10 per second gives 0.1 s.
    /// </summary>
    private static float reduceOneEnergySec = 1f / ConfigMisc.GetInt("zarya_energy_dec_per_second");
    /// <summary>
    /// The delay is configured in milliseconds, so 1500 becomes 1.5 s.
    /// </summary>
    private static float reduceEnergyDelay = ConfigMisc.GetInt("zarya_hurt_dec_energy_delay") / 1000f;
    private static float addEnergyEffectGap = 0.02f;
    /// <summary>
    /// oldEnergy is the value on screen and nextEnergy is the target it moves toward.
    /// reduceEnergyTime is the earliest time of the next one-point step.
    /// </summary>
    private int oldEnergy;
    private int nextEnergy;
    private float reduceEnergyTime;
    private float addEnergyTime;

    public override void Init()
    {
        m_fireType = m_tran.Find("fireType").gameObject;

        m_goIsLine = m_tran.Find("fireType/goLine").gameObject;
        m_goIsBoom = m_tran.Find("fireType/goBoom").gameObject;

        m_energyTxt = m_tran.Find("m_energyTxt").GetComponent<Text>();
        // The counter stays hidden until OnHeroChange finds a Zarya to show it for.
        m_energyTxt.gameObject.TrySetActive(false);
        ResetBtn();
    }

    public override void InitEvent()
    {
        m_goIsLine.Get().AddClick(OnLineClick);
        m_goIsBoom.Get().AddClick(OnBoomClick);

        GameDispatcher.AddEventListener<HeroBase>("hero_change", OnHeroChange);
        this.AddEventListener<HeroBase>("watch_switch_to_hero", OnHeroChange);
        this.AddEventListener<bool>("ui_show_crosshairs", OnShowCrosshairs);
        this.AddEventListener<int>("mainplayer_attack", MainPlayerAttack);
        this.AddEventListener<int>("hero_main_energy_change", EnergyChange);
        this.AddEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
        // This runs once immediately so the panel matches the current hero. The argument is
        // ignored.
        OnHeroChange(null);
    }

    private void OnGameStateChange(GameState state)
    {
        // The reset only applies when the local hero is Zarya.
        if (state == GameState.Begin && HeroMain.singleton != null && HeroMain.singleton.heroData.heroCfgID == MyHeroId)
        {
            oldEnergy = 0;
            nextEnergy = 0;
            m_energyTxt.text = "0";
        }
    }
    public static bool IsWatchFVOrMainZarya()
    {
        if (HeroMain.singleton != null && HeroMain.singleton.heroData.heroCfgID == MyHeroId)
        {
            return true;
        }
        else if (global::졶.WorldManager.singleton.IsWatch() && WatchManager.singleton.watchHero != null && WatchManager.singleton.watchHero.isFV && WatchManager.singleton.watchHero.heroData.heroCfgID == MyHeroId)
        {
            return true;
        }
        return false;
    }
    void MainPlayerAttack(int arg1)
    {
        // Each attack pushes the next decay step back by the configured delay, so the counter
        // holds while Zarya keeps attacking.
        reduceEnergyTime = Time.realtimeSinceStartup + reduceEnergyDelay;

    }
    void EnergyChange(int arg1)
    {
        if (!IsWatchFVOrMainZarya())
            return;

        // Increases jump straight to the new value. Decreases only lower the target, and Update
        // walks the display down; for example, 50 → 20 takes 30 steps.
        nextEnergy = arg1;
        if (oldEnergy < nextEnergy)
        {
            oldEnergy = nextEnergy;
            m_energyTxt.text = oldEnergy.ToString();
        }



    }

    private void ResetBtn()
    {
        // This restores line mode and shows the boom button, the one that switches away from the
        // current mode.
        m_goIsLine.TrySetActive(false);
        m_goIsBoom.TrySetActive(true);
        IsLine = true;
    }


    void OnShowCrosshairs(bool show)
    {
        OnHeroChange(null);
    }


    private void OnHeroChange(HeroBase hero)
    {
        if (IsWatchFVOrMainZarya())
        {
            // Fire-type buttons stay hidden in both branches; the counter is shown with "0" for
            // Zarya and left empty otherwise.
            m_fireType.TrySetActive(false);
            // The counter restarts at 0 and waits for the next energy event.
            m_energyTxt.gameObject.TrySetActive(true);
            m_energyTxt.text = "0";
            oldEnergy = 0;
            return;

        }
        else
        {
            m_fireType.TrySetActive(false);
            m_energyTxt.text = "";
        }
    }
    private void OnBoomClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        IsLine = false;
        m_goIsLine.TrySetActive(true);
        m_goIsBoom.TrySetActive(false);
        // Only the local Zarya sends a request. Boom mode asks to switch from the weapon's Bullet1
        // to Bullet2, and OnLineClick sends the reverse.
        if (HeroMain.singleton != null && HeroMain.singleton.heroData.heroCfgID == MyHeroId)
        {
            var wc = HeroMain.singleton.weaponMgr.curWeapon.config;

            NetClient.Send(new tos_fight_change_bullet
            {
                from_bullet_id = wc.Bullet1,
                to_bullet_id = wc.Bullet2,
            });
        }
    }
    private void OnLineClick(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
    {
        IsLine = true;
        m_goIsLine.TrySetActive(false);
        m_goIsBoom.TrySetActive(true);
        if (HeroMain.singleton != null && HeroMain.singleton.heroData.heroCfgID == MyHeroId)
        {
            var wc = HeroMain.singleton.weaponMgr.curWeapon.config;

            NetClient.Send(new tos_fight_change_bullet
            {
                from_bullet_id = wc.Bullet2,
                to_bullet_id = wc.Bullet1,
            });
        }
    }

    public override void OnShow() { }
    public override void OnHide() { }
    public override void OnBack() { }
    public override void OnDestroy()
    {
        // Only this GameDispatcher listener is removed here. The others were added through the
        // panel's own AddEventListener.
        GameDispatcher.RemoveEventListener<HeroBase>("hero_change", OnHeroChange);

    }

    public override void Update()
    {
        // T toggles the mode with null arguments, which both click handlers ignore.
        if (Input.GetKeyUp(KeyCode.T))
        {
            if (IsLine)
            {
                OnBoomClick(null, null);
            }
            else
            {
                OnLineClick(null, null);
            }

        }

        if (IsWatchFVOrMainZarya())
        {
            // While the display is above the target, it drops one point per reduceOneEnergySec.
            if (oldEnergy > nextEnergy)
            {
                if (reduceEnergyTime <= Time.realtimeSinceStartup)
                {
                    oldEnergy--;
                    m_energyTxt.text = oldEnergy.ToString();
                    reduceEnergyTime = Time.realtimeSinceStartup + reduceOneEnergySec;
                }
            }
            else if (oldEnergy < nextEnergy)
            {
                // A display below the target is left alone until EnergyChange raises it.
                return;
            }
            else
            {
                // When display and target are equal and non-zero, both decay together, for example
                // 3/3 → 2/2 → 1/1.
                if (nextEnergy != 0)
                {
                    if (reduceEnergyTime <= Time.realtimeSinceStartup)
                    {
                        oldEnergy--;
                        nextEnergy--;
                        m_energyTxt.text = oldEnergy.ToString();
                        reduceEnergyTime = Time.realtimeSinceStartup + reduceOneEnergySec;

                    }
                }
                else
                {
                    // At zero, empty text is restored to "0".
                    if (string.IsNullOrEmpty(m_energyTxt.text))
                    {
                        m_energyTxt.text = "0";
                    }
                }
            }
        }
    }
}
