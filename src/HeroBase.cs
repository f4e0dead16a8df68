/*
 * HeroBase is the client-side base for a hero in a fight, built on EventDispatcher. Init builds
 * HeroData from the role info and creates the model-unit, property, buff and rune managers;
 * InitManager adds the skill manager; SetHero then applies the hero config, skin, managers and
 * properties in turn. Each frame, Update ticks skill cooldowns, a once-a-second contribute decay,
 * the managers registered in m_im, the invincibility countdown and the layered life recovery, and
 * it broadcasts life changes. The Proto_* handlers apply server results such as hits, death,
 * revival, power and motions, and many are empty virtual hooks for subclasses. Servants are held
 * per hero by id, while death stamps sit in one static dictionary that all heroes share.
 */
using Cross;
using GameLogic;
using System.Collections.Generic;
using UnityEngine;

public partial class HeroBase : EventDispatcher
{
    /// <summary>
    /// Servants keyed by their own id; AddServant ignores a second servant with an id already
    /// present, so the first one registered stays.
    /// </summary>
    protected Dictionary<int, Servant> m_servants = new Dictionary<int, Servant>();
    /// <summary>
    /// Body part ids returned by GetBodyPartID; GetMaterialBodyPartId maps each one to a separate
    /// id by adding 6.
    /// </summary>
    public const int BODY_PART_ID_HEAD = 1;
    public const int BODY_PART_ID_BODY = 2;
    public const int BODY_PART_ID_LIMBS = 3;
    public const int BODY_PART_ID_SHIELD = 4;
    /// <summary>
    /// Static, so it is shared by every hero instance and outlives Release; keyed by hero id and
    /// emptied only by ClearDieStamp.
    /// </summary>
    private static Dictionary<int, float> m_dieStampDic = new Dictionary<int, float>();
    protected InterfaceManager m_im;
    protected HeroModelUnitManager m_unitMgr;
    protected SWeaponManager m_weaponMgr;
    protected SSkillManager m_skillMgr;
    public SBuffManager m_kBM;
    protected RuneManager m_runeMgr;
    /// <summary>
    /// Remaining invincibility in seconds; the GodTime setter stores milliseconds divided by 1000,
    /// and Update counts it down and calls GodMode(false) when it reaches zero.
    /// </summary>
    protected float m_fGodTime;
    protected bool m_bIsGodMode;

    public bool m_isVisible = true;
    /// <summary>
    /// Seconds left until the next fightContribute decay step in HandleRageDamageDecrease; reset to
    /// 1 after each step.
    /// </summary>
    private float m_cdHandleTime = 1;

    private HeroData m_heroData;
    private ConfigHeroLine m_heroCfg;
    private ConfigItemHeroSkinLine m_heroModelCfg;
    /// <summary>
    /// Set by Release and read by canBeAttacked, so a released hero can no longer be hit.
    /// </summary>
    private bool m_released;
    protected bool m_isHeroMain;
    /// <summary>
    /// Level time of the last hit, written by Proto_Behit; Update holds back per-layer life
    /// recovery until RecoverWait milliseconds have passed since this time.
    /// </summary>
    public float m_behitTime;

    protected HeroProperty m_heroProperty;
    protected EModelUnitType m_modelUnitType;
    protected bool m_isInited = false;
    /// <summary>
    /// Sum of the life change applied in the latest Update pass; written only there.
    /// </summary>
    private float m_deltaLifeAll;

    private float m_deltaMaxLifeAll;

    private bool m_isBadState;

    /// <summary>
    /// 记录最近一次收到其他玩家（AI不计入）信息的时间，用于断线重连外网中断计算
    /// </summary>
    private float m_lastRecvUDPTime;

    public float lastRecvUDPTime
    {
        get { return m_lastRecvUDPTime; }
        set { m_lastRecvUDPTime = value; }
    }

    /// <summary>
    /// 死亡计时
    /// </summary>
    private static void SetDieStamp(int key, float value)
    {
        // Adds a new entry or overwrites the existing one, so each hero id keeps only its latest
        // stamp.
        if (!m_dieStampDic.ContainsKey(key))
            m_dieStampDic.Add(key, value);
        else
            m_dieStampDic[key] = value;
    }

    private static float GetDieStamp(int key)
    {
        // A hero id that was never stamped reads as 0.
        if (!m_dieStampDic.ContainsKey(key))
            return 0;
        return m_dieStampDic[key];
    }

    public static void ClearDieStamp()
    {
        // Drops the stamps of all heroes at once, not only this one.
        m_dieStampDic.Clear();
    }

    public virtual void Init(HeroInitParam param)
    {
        // Order matters: m_im must exist before the managers are registered, HeroData before
        // SetHero and AttachServant read the id, and the skill manager from InitManager before
        // SetHero calls its Init.
        m_isInited = true;
        AddEvent();

        // Cached once here from the runtime type and used to choose which events only the main
        // hero dispatches.
        m_isHeroMain = this is HeroMain;

        m_heroData = new HeroData();
        m_heroData.InitData(param.roleInfo);
        
        // god_end is in milliseconds; the setter converts it to seconds and turns god mode on only
        // for a positive value.
        GodTime = param.roleInfo.god_end;

        m_im = new InterfaceManager();

        m_heroCfg = param.heroCfg;
        if (m_heroCfg != null)
        {
            // Preliminary skin taken from the config's Model; SetHero replaces it through
            // SetHeroSkinCfg when hero_id is positive and its config line is found.
            m_heroModelCfg = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(m_heroCfg.Model);
        }
        m_unitMgr = new HeroModelUnitManager(this);
        m_im.Register(m_unitMgr);

        m_heroProperty = new HeroProperty(this);
        m_kBM = new SBuffManager(this);

        m_runeMgr = new RuneManager(this);

        // Registers the skill manager in m_im, so m_im.Update ticks it every frame next to the
        // model-unit manager.
        InitManager();

        // A hero_id of zero or less returns early, which leaves param.heroCfg and the preliminary
        // skin in place.
        SetHero(param.roleInfo.hero_id);
        AttachServant();
    }

    /// <summary>
    /// Marks the hero released, removes its listeners, forgets its servants without releasing them,
    /// and releases the registered managers and the buff manager; the cache argument is not read
    /// here.
    /// </summary>
    public virtual void Release(bool cache)
    {
        m_released = true;
        RemoveEvent();
        ClearServant();
        m_im.Release();

        m_kBM.Release();
    }

    public void PreLoadActionRes()
    {
        // Needs both the weapon and the skill manager to be set.
        m_weaponMgr.PreLoadActionRes();
        m_skillMgr.PreLoadActionRes();
    }

    protected virtual void AddEvent()
    {

    }

    protected virtual void RemoveEvent()
    {
        RemoveAllEvent();
    }


    /// <summary>
    /// Recomputes each skill's remaining cooldown as timeCD minus the level time since useTime, cut
    /// to an int. Example: timeCD 10 and use at 100.0 s give 6 at 103.6 s, because 10 - 3.6 = 6.4
    /// truncates to 6. Entries whose cd_time is already 0 are skipped.
    /// </summary>
    private void cdCD()
    {
        for (int i = 0; i < m_heroData.skillcdList.Count; i++)
        {
            if (m_heroData.skillcdList[i].info.cd_time > 0)
            {
                if (m_heroData.skillcdList[i].timeCD != 0)
                {
                    m_heroData.skillcdList[i].info.cd_time = (int)(m_heroData.skillcdList[i].timeCD - (Time.timeSinceLevelLoad - m_heroData.skillcdList[i].useTime));
                }
                if (m_heroData.skillcdList[i].info.cd_time < 0)
                {
                    // Both fields are zeroed and the loop ends at once, so entries after this one
                    // are recomputed only on a later frame.
                    m_heroData.skillcdList[i].info.cd_time = 0;
                    m_heroData.skillcdList[i].timeCD = 0;
                    return;///有时间为0的 不要搞不存在的数据
                }
            }
        }
    }
    /// <summary>
    /// While fightContribute is positive it drops by 5 for every full second of accumulated
    /// deltaTime. Example: 12 becomes 7, then 2, then -3, and it then stays there because the outer
    /// check needs a positive value.
    /// </summary>
    private void HandleRageDamageDecrease()
    {
        if (heroData.fightContribute > 0)
        {
            m_cdHandleTime -= Time.deltaTime;
            if (m_cdHandleTime<=0)
            {
                m_cdHandleTime = 1;
                heroData.fightContribute -= 5;
            }
        }
    }
    public virtual void Update()
    {
		// Until a hero is selected nothing below runs: no cooldowns, no god-time countdown and no
		// life recovery.
		if ( !heroData.heroSelected )
		{
			return;
		}

        cdCD();
        HandleRageDamageDecrease();
        m_im.Update();

        if (isEnemy)
        {
            // For enemy heroes the buff manager refreshes buff visibility on every frame.
            m_kBM.SetAllBuffVisible();
        }

        if (m_fGodTime > 0)
        {
            m_fGodTime -= Time.deltaTime;
            if (m_fGodTime <= 0)
            {
                GodMode(false);
            }
        }

        if (m_heroData.lifeInfo != null)
        {

            // While StopCure is positive, positive total recovery, life_max growth and per-layer
            // recovery are all blocked, but drains still apply.
            bool stopCure = this.heroProperty != null && this.heroProperty.StopCure > 0;
            float life_firstType = 0;           //用于广播UI表现显示，仅显示第一条回血信息与推送
            float maxLifeFirstType = 0;
            // Rates are scaled by deltaTime and divided by 1000. Example: a rate of 2000 over a
            // 0.5 s frame gives 1.
            float totalLifeAddSpeed = m_heroData.TotalAddLifeSpeed * (Time.deltaTime) / 1000;
            // The broadcast delta starts from the whole total before it is spread over the layers,
            // so it is not reduced when the layers cannot absorb it all; only stopCure zeroes it.
            life_firstType = totalLifeAddSpeed;
            if (totalLifeAddSpeed >= 0)
            {
                if (stopCure)
                {
                    life_firstType = 0;        //圣杯进掉血的都不加了
                }
                else
                {
                    // A positive total fills the layers upward from index 0, skipping index 2, and
                    // each layer takes at most its headroom before passing the rest on. Example:
                    // 15 with layers at 90/100 and 50/100 leaves them at 100 and 55. Whatever is
                    // left after the last layer is dropped.
                    for (int i = 0; i < m_heroData.lifeInfo.Count; i++)
                    {
                        if (i != 2)
                        {
                            // If the whole amount fits, the full amount is added to this layer,
                            // and nothing is left for the next layer.
                            if (m_heroData.lifeInfo[i].life + totalLifeAddSpeed <= m_heroData.lifeInfo[i].life_max)
                            {
                                m_heroData.lifeInfo[i].life += totalLifeAddSpeed;
                                totalLifeAddSpeed = 0;
                            }
                            else
                            {
                                //溢出的部分 就不能加到下一层了 要不出现值大于 最大值的情况
                                totalLifeAddSpeed -= m_heroData.lifeInfo[i].life_max - m_heroData.lifeInfo[i].life;
                                m_heroData.lifeInfo[i].life = m_heroData.lifeInfo[i].life_max;
                            }
                        }
                    }
                }
            }
            else
            {
                // A negative total drains the layers downward from the last index, index 2
                // included; each layer gives up what it holds and passes the shortfall down.
                // Example: -5 against a last layer holding 3 zeroes that layer and takes -2 from
                // the next one.
                for (int i = m_heroData.lifeInfo.Count - 1; i >= 0; i--)
                {
                    if (m_heroData.lifeInfo[i].life + totalLifeAddSpeed >= 0)
                    {
                        m_heroData.lifeInfo[i].life += totalLifeAddSpeed;
                        totalLifeAddSpeed = 0;
                    }
                    else
                    {
                        //不足的部分 由下一层扣除 本层清零
                        totalLifeAddSpeed += m_heroData.lifeInfo[i].life;
                        m_heroData.lifeInfo[i].life = 0;
                    }

                }
            }
            float addMaxLife;
            float addLife;

            for (int i = 0; i < m_heroData.lifeInfo.Count; i++)
            {
                // Each layer also has its own rates: recover_max_speed moves life_max and
                // recover_speed moves life, both scaled like the total.
                addMaxLife = m_heroData.lifeInfo[i].recover_max_speed * (Time.deltaTime) / 1000;
                addLife = m_heroData.lifeInfo[i].recover_speed * (Time.deltaTime) / 1000;
                // 处理最大值
                if (addMaxLife >= 0)
                {
                    if (stopCure)
                    {
                        //暂时把最大值的进度条 停住
                    }
                    else
                    {
                        m_heroData.lifeInfo[i].life_max += addMaxLife;
                        maxLifeFirstType += addMaxLife;
                    }
                }
                else
                {
                    // A draining max is clamped at 0, and maxLifeFirstType counts only the amount
                    // actually removed.
                    if (m_heroData.lifeInfo[i].life_max + addMaxLife >= 0)
                    {
                        m_heroData.lifeInfo[i].life_max += addMaxLife;
                        maxLifeFirstType += addMaxLife;
                    }
                    else
                    {
                        maxLifeFirstType -= m_heroData.lifeInfo[i].life_max;
                        m_heroData.lifeInfo[i].life_max = 0;
                    }
                }
                // 处理当前值
                if (addLife >= 0)
                {
                    if (!stopCure)
                    {
                        // 检查受击后 多少秒后恢复生命值
                        if (Time.timeSinceLevelLoad - m_behitTime >= (float)this.heroCfg.RecoverWait / 1000 && m_heroData.alive)
                        {
                            // Recovery is capped at life_max, and only the amount actually added
                            // counts toward the broadcast delta.
                            if (m_heroData.lifeInfo[i].life + addLife <= m_heroData.lifeInfo[i].life_max)
                            {
                                m_heroData.lifeInfo[i].life += addLife;
                                life_firstType += addLife;
                            }
                            else
                            {
                                life_firstType += m_heroData.lifeInfo[i].life_max - m_heroData.lifeInfo[i].life;
                                m_heroData.lifeInfo[i].life = m_heroData.lifeInfo[i].life_max;
                            }
                        }
                    }
                }
                else
                {
                    // For a per-layer drain, layers 2 and 4 always end with life_max pulled down
                    // to their new life, so their max shrinks with them. Example: 40/50 with -5
                    // becomes 35/35. Other layers keep their max.
                    if (m_heroData.lifeInfo[i].life + addLife >= 0)
                    {
                        if (m_heroData.lifeInfo[i].life + addLife <= m_heroData.lifeInfo[i].life_max)
                        {
                            //如果是增加血条扣除的类型 则用临时最大值因为血怪的血条不会减少
                            if (i == 2 || i == 4)
                            {
                                m_heroData.lifeInfo[i].life += addLife;
                                life_firstType += addLife;
                            }
                            else
                            {
                                m_heroData.lifeInfo[i].life += addLife;
                                life_firstType += addLife;
                            }
                        }
                        else
                        {
                            //如果是增加血条扣除的类型 则用临时最大值因为血怪的血条不会减少
                            if (i == 2 || i == 4)
                            {
                                m_heroData.lifeInfo[i].life += addLife;
                                life_firstType += addLife;
                                m_heroData.lifeInfo[i].life_max = m_heroData.lifeInfo[i].life;
                            }
                            else
                            {
                                // Reached only when life already exceeded life_max; life is
                                // clamped to the max and the broadcast delta is left unchanged.
                                m_heroData.lifeInfo[i].life = m_heroData.lifeInfo[i].life_max;
                            }
                        }
                        //如果是增加血条扣除的类型 则用临时最大值因为血怪的血条不会减少
                        if (i == 2 || i == 4)
                        {
                            m_heroData.lifeInfo[i].life_max = m_heroData.lifeInfo[i].life;

                        }
                    }
                    else
                    {
                        // A drain larger than the layer's life zeroes the layer and counts only
                        // what it held.
                        life_firstType -= m_heroData.lifeInfo[i].life;
                        m_heroData.lifeInfo[i].life = 0;

                        //如果是增加血条扣除的类型 则用临时最大值因为血怪的血条不会减少
                        if (i == 2 || i == 4)
                        {
                            m_heroData.lifeInfo[i].life_max = m_heroData.lifeInfo[i].life;
                        }
                    }
                }
            }

            m_deltaLifeAll = life_firstType;
            if (life_firstType != 0)
            {
                // curLife and maxLife move by the frame's combined deltas, but only when those are
                // non-zero.
                m_heroData.curLife += life_firstType;
            }
            if (maxLifeFirstType != 0)
            {
                m_heroData.maxLife += maxLifeFirstType;
            }
            //广播生命值变化
            if (life_firstType != 0 || maxLifeFirstType != 0)
            {
                if (m_isHeroMain)
                {
                    // The payload is maxLife followed by the life of layers 0 to 4, so lifeInfo
                    // needs at least five entries whenever a change is broadcast.
                    GameDispatcher.Dispatch("heromain_life_change", m_heroData.maxLife,
                                m_heroData.lifeInfo[0].life, m_heroData.lifeInfo[1].life, m_heroData.lifeInfo[2].life, m_heroData.lifeInfo[3].life, m_heroData.lifeInfo[4].life
                    );
                }
                // The same payload goes out under a spectator event when this hero is the one
                // being watched.
                if (global::졶.WorldManager.singleton.IsWatch() && WatchManager.singleton != null && WatchManager.singleton.watchHero != null
                            && WatchManager.singleton.watchHero.heroData.id == m_heroData.id)
                {
                    GameDispatcher.Dispatch("herowatch_life_change", m_heroData.maxLife,
                                m_heroData.lifeInfo[0].life, m_heroData.lifeInfo[1].life, m_heroData.lifeInfo[2].life, m_heroData.lifeInfo[3].life, m_heroData.lifeInfo[4].life
                    );
                }
            }
        }
    }

    protected virtual void InitManager()
    {
        // When the config names a skill manager class, it is created by reflection; if the name
        // does not resolve or is not an SSkillManager, m_skillMgr is left unchanged. With no class
        // name the default manager is used.
        if (heroCfg != null
            && !string.IsNullOrEmpty(heroCfg.ClientClassSkillManager))
        {
            System.Type type = System.Type.GetType(heroCfg.ClientClassSkillManager);
            if (type != null)
            {
                m_skillMgr = System.Activator.CreateInstance(type) as SSkillManager;
            }
        }
		else
		{
			m_skillMgr = new SSkillManager();
		}
        m_im.Register(m_skillMgr);
    }

    public virtual void ShowModelUnit(EModelUnitType modelUnityType)
    {
        // The type is stored even for values other than TV or FV, which call no hook; isFV and
        // Proto_Revive read the stored value.
        m_modelUnitType = modelUnityType;

        if (m_modelUnitType == EModelUnitType.TV)
        {
            ShowModelUnitTV();
        }
        else if (m_modelUnitType == EModelUnitType.FV)
        {
            ShowModelUnitFV();
        }
    }

    public virtual void ShowModelUnitTV()
    {
    }

    public virtual void ShowModelUnitFV()
    {
    }

    public virtual void OnHeroModelUnitResLoaded(HeroModelUnit unit)
    {
    }

    public void SetSkinModel(string display)
    {
    }
    /// <summary>
    /// 设置模型位置 英雄移动 摄像机用
    /// pos 逻辑中英雄的位置
    /// </summary>
    /// <param name="pos"></param>
    public virtual void SetPosNow(Vector3 pos)
    {
        // The server position is always recorded, but the model moves only when it exists and is
        // not standing on a car.
        heroData.SetServerPos(pos);
        if (modelUnit != null && modelUnit.StandOnCar() == false)
        {
            modelUnit.SetPosNow(pos);
        }
    }

    protected void SetRotNow(float rotY)
    {
        // When rotY equals 4399, neither the stored server rotation nor the model changes.
        if (rotY == 4399f)
            return;
        heroData.SetServerRot(rotY);
        if (modelUnit != null)
        {
            modelUnit.SetRotNow(rotY);
        }
    }

    internal virtual void Handle_Actor_Heart(HeroActParam param)
    {
    }

    internal virtual void net_hero_sit(int param)
    {
    }

    public virtual void AddServant(Servant servant)
    {
        // Null servants and ids already present are ignored.
        if (servant == null)
        {
            return;
        }
        if (!m_servants.ContainsKey(servant.id))
        {
            m_servants.Add(servant.id, servant);
        }
    }

    public virtual Servant GetServant(int id)
    {
        Servant servant = null;
        // Returns null when the id is not registered.
        m_servants.TryGetValue(id, out servant);
        return servant;
    }

    public virtual void CopyServant(Dictionary<int, Servant> _servants)
    {
        // Replaces all current servants; each one is re-keyed by its own id through AddServant,
        // not by the source key, and null values are skipped.
        m_servants.Clear();
        foreach (KeyValuePair<int, Servant> _kv in _servants)
        {
            this.AddServant(_kv.Value);
        }
    }

    public virtual void ClearServant()
    {
        m_servants.Clear();
    }

    public virtual void Proto_Die(HeroDieParam param)
    {
        // Clearing alive also stops natural recovery in Update and makes canBeAttacked false.
        m_heroData.alive = false;

        m_skillMgr.OnDead();
        // 主人死亡，所有侍从也进入死亡状态
        foreach (Servant servant in m_servants.Values)
        {
            servant.OnMasterDead();
        }
    }
    /// <summary>
    /// 击杀了一个人
    /// </summary>
    /// <param name="param"></param>
    public virtual void Proto_Kill(HeroDieParam param)
    {
        m_heroData.Do_Kill();
    }

    /// <summary>
    /// The skill manager gets OnDead before the data is restored; then position, rotation and the
    /// model of the stored type are reapplied, the head HP bar is refreshed and hero_revive is
    /// dispatched with this hero.
    /// </summary>
    public virtual void Proto_Revive(HeroReviveParam param)
    {
        m_skillMgr.OnDead();
        ReviveData();
        SetPosNow(param.pos);
        SetRotNow(param.rot.y);
        ShowModelUnit(m_modelUnitType);

        if (modelUnit != null && modelUnit.headHp != null)
        {
            modelUnit.headHp.UpdateHP();
        }

        GameDispatcher.Dispatch<HeroBase>("hero_revive", this);
    }

    internal virtual void SetHero(int change)
    {
        // Ids of zero or less change nothing, which keeps the current config.
        if (change <= 0)
        {
            return;
        }

        ConfigHeroLine cfg = SGlobalConfig.hero.GetLine(change);
        // The field is overwritten before the null check, so a failed lookup leaves heroCfg null
        // while the skin, managers and properties stay as they were.
        m_heroCfg = cfg;
        if (cfg == null)
        {
            Logger.Error("找不到英雄配置 " + change);
            return;
        }

        // The skin has to be chosen before ShowModelUnit, and weaponMgr.Init must run before
        // SetHeroProperty, because the latter reads weaponSkinCfg.
        SetHeroSkinCfg();

        m_heroData.heroCfgID = change;

        ShowModelUnit(m_modelUnitType);
        m_weaponMgr.Init(this, change);
        m_skillMgr.Init(this, change);
        m_runeMgr.Init(change);

        SetHeroProperty();
    }

    /// <summary>
    /// Properties are rebuilt from the base: hero stats first, then the hero skin and weapon skin,
    /// then a suit bonus if the collected skin ids, hero skin first, match a suit for this hero id.
    /// </summary>
    protected void SetHeroProperty()
    {
        if (m_heroProperty == null)
        {
            return;
        }
        m_heroProperty.InitProperty();
        m_heroProperty.SetHeroProperty(m_heroData.heroCfgID);

        List<int> skinIDList = new List<int>();

        if (m_heroModelCfg != null)
        {
            m_heroProperty.SetHeroSkinProperty(m_heroModelCfg.ID);
            skinIDList.Add(m_heroModelCfg.ID);
        }
        if (m_weaponMgr.weaponSkinCfg != null)
        {
            m_heroProperty.SetWeaponSkinProperty(m_weaponMgr.weaponSkinCfg.ID);
            skinIDList.Add(m_weaponMgr.weaponSkinCfg.ID);
        }
        if (skinIDList.Count > 0)
        {
            //根据英雄id 和 英雄皮肤id  武器皮肤id  看看是否满足套装皮肤要求
            ConfigSuitSkinLine suitskin = ConfigSuitSkin.FindSuit(m_heroData.heroCfgID, skinIDList.ToArray());
            if (suitskin != null)
            {
                m_heroProperty.SetSuitSkinProperty(suitskin.ID);
            }
        }
    }

    protected virtual void AttachServant()
    {
        // Scans all servants in the world and attaches each one whose owner equals this hero's id
        // and which is not already attached to this instance.
        List<Servant> cache = global::졶.WorldManager.singleton.GetServantList();
        for (int i = 0, len = cache.Count; i < len; ++i)
        {
            Servant it = cache[i];
            if (it.servantData.actorBase.owner != id)
            {
                continue;
            }
            if (it.heroMaster == this)
            {
                continue;
            }
            it.AttachMaster(this);
        }
    }

    protected virtual void SetHeroSkinCfg()
    {

        if (this is HeroMain)
        {
            Logger.Log("");
        }

        // The first display part id chosen for this hero's skin type picks the skin.
        List<int> heroModelList = heroData.GetDispPartData<ConfigItemHeroSkinLine>();
        m_heroModelCfg = null;
        if (heroModelList != null && heroModelList.Count > 0)
        {
            ConfigItemHeroSkinLine skincfg = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(heroModelList[0]);
            m_heroModelCfg = skincfg;
        }
        if (m_heroModelCfg == null)
        {
            Logger.Error("找不到英雄皮肤 heroId:" + id);
            // An empty list or a missing line falls back to the skin named by the hero config's
            // Model, which needs m_heroCfg to be set.
            m_heroModelCfg = ConfigManager.GetConfig<ConfigItemHeroSkin>().GetLine(m_heroCfg.Model);
        }
    }

    #region proto

    protected virtual void GodMode(bool value)
    {
        m_bIsGodMode = value;
    }

    protected virtual void ReviveData()
    {
        m_heroData.ReviveData();
        m_weaponMgr.ReviveData();
        m_skillMgr.ReviveData();
    }

    public virtual void Proto_Behit(HeroBeHitParam param)
    {
        // change is the current life minus the life the server reports after the hit. Example: 500
        // and 420 give 80 damage; a negative value means life went up, and then no hit event is
        // sent.
        int curr = m_heroData.CurLife;
        int change = curr - (int)param.hitInfo.life;
        m_heroData.Damage(change);
        if (change > 0 && m_isHeroMain)
        {
            GameDispatcher.Dispatch<int, int, int>("hero_be_hit", change,
                                param.attacker != null ? param.attacker.id : 0,
                                param.bulletId);
        }

        #region test


        // Resets the recovery delay that Update checks against RecoverWait.
        m_behitTime = Time.timeSinceLevelLoad;

        if (modelUnit != null)
        {
            modelUnit.SetHeadInfoLastHit();
        }

        // When the main hero is the attacker, its per-victim harm record is found or created and
        // gets the damage added.
        if (param.attacker != null && param.attacker.isHeroMain)
        {
            HarmInfo harm = param.attacker.heroData.needCreatInfo(param.hitInfo.actorId);
            if (harm == null)
            {
                harm = new HarmInfo();
                param.attacker.heroData.m_BeAttckHarmList.Add(harm);

            }
            harm.beActorId = param.hitInfo.actorId;
            harm.harm += change;
            // nearestHarm restarts after a die mark. Example: with die set, a hit of 30 gives 30
            // and clears the mark, and a following hit of 20 makes 50.
            if (harm.die == true)
            {
                harm.nearestHarm = change;
                harm.die = false;
            }
            else
            {
                harm.nearestHarm += change;
            }
            harm.beActorName = heroData.mRoleData.name;
            harm.pid = heroData.mRoleData.pid;

            //只有在伤害表格中的大招和终结技需要发
            //bulletId为1104终结技 1005大招
            //change>0 受害者血量减少否则不飘字
            if (param.bulletId == 1104 || param.bulletId == 1005)
            {
                if (change > 0)
                {
                    GameDispatcher.Dispatch("ui_show_hit_info", false, param.bulletId, change);
                }

            }
        }
        #endregion
    }

    internal virtual void Proto_Fire(toc_fight_fire tocFire)
    {
    }

    internal virtual void Proto_Attack(toc_fight_atk a)
    {
    }

    internal virtual void Proto_MultiAttack(toc_fight_multi_atk a)
    {
    }

    internal virtual void Proto_Reload(toc_fight_reload a)
    {
    }

    internal virtual void Proto_SwitchWeapon(toc_fight_switch_weapon a)
    {
    }

    public virtual void Proto_Crouch()
    {
    }

    public virtual void Proto_Stand()
    {
    }

    internal virtual void Proto_BuffLiftFactorChange(p_life_info[] life)
    {
        // Replaces the life layers that Update recovers and drains.
        m_heroData.InitLifeInfo(life);
    }

    internal virtual void Proto_UseSkill(toc_fight_use_skill a)
    {
    }

    internal virtual void Proto_ChantSkill(toc_fight_chant_skill a)
    {
    }

    public virtual void Proto_Power(float power)
    {
        // Power is stored both in the hero data and in the role data; the watch UI is updated only
        // when this hero is the one being spectated.
        heroData.Power = power;
        heroData.mRoleData.power = power;
        if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null
            && WatchManager.singleton.watchHero.id == id)
        {
            GameDispatcher.Dispatch("ui_update_power_progress_watch", power);
        }
    }

    internal virtual void Proto_CancelSkill(toc_fight_cancel_skill a)
    {
    }

    public virtual void Proto_Energy(float energy)
    {
        heroData.Energy = energy;
        // Needs a current model unit.
        modelUnit.Energy = energy;
    }

    internal virtual void Proto_WeaponMotion(toc_fight_weapon_motion a)
    {
    }

    internal virtual void Proto_AddMotion(toc_fight_add_motion a)
    {
        // The motion handlers do nothing while heroData is null.
        if (heroData != null)
        {
            heroData.LearnMotion(a.motion);
        }
    }

    internal virtual void Proto_DelMotion(toc_fight_del_motion a)
    {
        if (heroData != null)
        {
            heroData.DelMotion(a.id);
        }
    }

    internal virtual void Proto_ClearMotion(toc_fight_clear_motion a)
    {
        if (heroData != null)
        {
            heroData.ClearMotion();
        }
    }

    internal virtual void Proto_UseSkillFail(toc_fight_use_skill_fail a)
    {
    }

    public virtual void ClearState()
    {
        // Each manager that exists clears its state; missing ones are skipped.
        if (unitMgr != null)
        {
            unitMgr.ClearState();
        }
        if (skillMgr != null)
        {
            skillMgr.ClearState();
        }
        if (weaponMgr != null)
        {
            weaponMgr.ClearState();
        }
    }
    #endregion

    public virtual void SwitchReviveCamera(bool isSwitch)
    {
    }

    #region property

    /// <summary>
    /// 当前选中的英雄
    /// </summary>
    public ConfigHeroLine heroCfg
    {
        get { return m_heroCfg; }
    }
    /// <summary>
    /// 当前选中的英雄模型
    /// </summary>
    public ConfigItemHeroSkinLine heroModelCfg
    {
        get { return m_heroModelCfg; }
    }

    public HeroData heroData
    {
        get
        {
            return m_heroData;
        }
    }

    /// <summary>
    /// 通过modelUnit获取状态机 正常情况不应该这样用
    /// </summary>
    public HeroStatus status
    {
        get
        {
            // Unlike most model-backed properties here, this one returns null when there is no
            // model unit.
            if (modelUnit == null)
            {
                return null;
            }
            return modelUnit.status;
        }
    }

    public MoveActionState moveState
    {
        get
        {
            // Reads through modelUnit without a null check, so it needs a current unit.
            return modelUnit.moveState;
        }
        set
        {
            modelUnit.moveState = value;
        }
    }

    protected HeroModelUnitManager unitMgr
    {
        get { return m_unitMgr; }
    }

    public SWeaponManager weaponMgr
    {
        get { return m_weaponMgr; }
    }

    public SSkillManager skillMgr
    {
        get { return m_skillMgr; }
    }

    public RuneManager runeMgr
    {
        get { return m_runeMgr; }
    }

    public HeroModelUnit modelUnit
    {
        // The model-unit manager's current unit; many members below read through it and need it to
        // be set.
        get { return m_unitMgr.curUnit; }
    }

    public virtual FVCamera fvCamera
    {
        get { return null; }
    }

    public HeroModelUnitCtrl heroCtrl
    {
        get { return modelUnit.heroCtrl; }
    }

    /// <summary>
    /// 被释放了
    /// </summary>
    public bool released
    {
        get { return m_released; }
    }

    public bool isHeroMain
    {
        get { return m_isHeroMain; }
    }

    public virtual bool isFV
    {
        get
        {
            return m_modelUnitType == EModelUnitType.FV;
        }
    }

    public virtual bool canBeAttacked
    {
        get
        {
            // False once the hero is released, dead or flagged god in its data.
            return !released && heroData.alive && !heroData.god;
        }
    }

    public bool isAI
    {
        get
        {
            // A pid of zero or less counts as AI.
            return heroData.pid <= 0;
        }
    }

    protected virtual string modelTV
    {
        get { return ""; }
    }

    protected virtual string modelFV
    {
        get { return ""; }
    }

    public virtual Vector3 position
    {
        get { return modelUnit.position; }
        protected set { modelUnit.position = value; }
    }

    public Vector3 centerPos
    {
        get { return modelUnit.centerPos; }
    }

    public Vector3 chestPos
    {
        get
        {
            if (modelUnit == null)
            {
                Logger.Error("modelUnit== null 未找到挂点 Bip_Chest");
                return Vector3.zero;
            }
            return modelUnit.chestPos;
        }
    }

    public Vector3 face
    {
        get { return modelUnit.face; }
    }

    public Vector3 right
    {
        get { return modelUnit.right; }
    }

    public Vector3 eulerAngles
    {
        get { return modelUnit.eulerAngles; }
        set { modelUnit.eulerAngles = value; }
    }

    public float dieTimeStamp
    {
        // Read from the static dictionary by hero id, so a new instance for the same id sees an
        // earlier stamp; 0 when never set.
        get { return GetDieStamp(heroData.id); }
        set { SetDieStamp(heroData.id, value); }
    }

    private float m_reviveTime;

    /// <summary>
    /// 记录角色的复活时间
    /// </summary>
    public float reviveTime
    {
        get { return m_reviveTime; }
        set { m_reviveTime = value; }
    }

    public virtual int id
    {
        get { return heroData.id; }
    }

    public bool isEnemy
    {
        get
        {
            // False in first-person view, when the main camp is unknown (0), or when the camps
            // match.
            return (!isFV && heroData != null && BattleDataCenter.singleton != null && BattleDataCenter.singleton.heroMainCamp != 0 && heroData.camp != BattleDataCenter.singleton.heroMainCamp);
        }
    }

    public bool isVisible
    {
        get { return modelUnit != null && modelUnit.isVisible; }
    }

    public virtual bool isServant
    {
        get { return false; }
    }

    /// <summary>The hero this one is dragging along, null when none.</summary>
    public virtual HeroBase draggingObject
    {
        get { return null; }
    }

    /// <summary>True while camera rotation from the server is held back.</summary>
    public virtual bool delayCameraRotDisable
    {
        get { return false; }
    }

    internal virtual void LevelUp(int lv)
    {
    }

    public virtual Dictionary<int, Servant> servants
    {
        get { return m_servants; }
    }

    public HeroProperty heroProperty
    {
        get { return m_heroProperty; }
    }

    public virtual EModelUnitType modelUnitType
    {
        get { return m_modelUnitType; }
    }

    /// <summary>
    /// Set in milliseconds, read in seconds. Example: set 3000 and read 3. Zero or a negative value
    /// turns god mode off, and a negative remainder is ignored by Update's &gt; 0 check.
    /// </summary>
    public float GodTime
    {
        get { return m_fGodTime; }
        set
        {
            m_fGodTime = value / 1000;
            if (value > 0)
            {
                GodMode(true);
            }
            else
            {
                GodMode(false);
            }
        }
    }

    #endregion

    public static int GetMaterialBodyPartId(int id)
    {
        // Example: BODY_PART_ID_SHIELD (4) maps to 10.
        return id + 6;
    }

    /// <summary>
    /// Matches substrings of the lower-cased collider name in order head, then limbs, then shield,
    /// and defaults to body. Example: "L_Hand_Shield" contains "hand", so it counts as limbs;
    /// "forearm" matches "arm". A null name throws.
    /// </summary>
    public static int GetBodyPartID(string colliderName)
    {
        colliderName = colliderName.ToLower();
        int bodypartid = BODY_PART_ID_BODY;
        if (colliderName.Contains("head") || colliderName.Contains("head"))
        {
            bodypartid = BODY_PART_ID_HEAD;
        }
        else if (colliderName.Contains("thigh") || colliderName.Contains("calf") || colliderName.Contains("foot")
            || colliderName.Contains("arm") || colliderName.Contains("hand") || colliderName.Contains("arm")
            || colliderName.Contains("hand") || colliderName.Contains("leg") || colliderName.Contains("foot"))
        {
            bodypartid = BODY_PART_ID_LIMBS;
        }
        else if (colliderName.Contains("shield"))
        {
            bodypartid = BODY_PART_ID_SHIELD;
        }
        return bodypartid;
    }

    public virtual void SetBuff(p_actor_buff_toc[] buffList)
    {
        // A null list leaves the current buffs untouched.
        if (buffList == null)
            return;
        m_kBM.AddBuffList(buffList);
    }
	
	
	public virtual void SetCamp(int camp)
	{
		m_heroData.camp = camp;
	}

    public bool HasBuff(int buffId)
    {
        return m_kBM.HasBuff(buffId);
    }

    public bool HasMyBuff(int buffId, int heroId)
    {
        return m_kBM.HasMyBuff(buffId, heroId);
    }

    public void UpdateBuffEffect(object heroTrans)
    {
        m_kBM.UpdateBuffEffect(heroTrans);
    }

    /// <summary>
    /// 获取死亡模型上是否有单独的死亡动画
    /// </summary>
    /// <returns></returns>
    public bool GetOpModelIsSimpleDeadAni()
    {
        // False without a skin config; otherwise true unless the lower-cased TV model name starts
        // with either listed prefix.
        if (heroModelCfg == null)
        {
            return false;
        }
        string model = heroModelCfg.ModelTV.ToLower();
        return !model.StartsWith("yazhou") && !model.StartsWith("oumei");
    }

    public virtual void PlaySoundFx(int soundId, bool isDie, int groupId = -1, int type = 0)
    {
        // Checks the unit and its sound target, looks up the clip name by sound id in the scene
        // sound config, and delegates to the string overload.
        if (m_unitMgr == null) return;
        if (m_unitMgr.curUnit == null || m_unitMgr.curUnit.soundFxTarget == null)
        {
            return;
        }
        PlaySoundFx(ConfigManager.GetConfig<ConfigSSceneSound>().GetLine(soundId).Sound, isDie, groupId, type);
    }
    public virtual void PlaySoundFx(string clipName, bool isDie, int groupId = -1, int type = 0, bool isLoop = false)
    {
        if (m_unitMgr == null) return;
        if (m_unitMgr.curUnit == null || m_unitMgr.curUnit.soundFxTarget == null)
        {
            return;
        }
        // type selects which sound target on the unit is used.
        var target = m_unitMgr.curUnit.GetSoundFxTarget(type);
        if (isDie)
        {
            // A death sound first stops the main hero's current sounds and is played at the
            // target's position instead of on the target.
            if (isHeroMain)
            {
                StopSoundFx();
            }
            SoundManager.Instance.PlaySoundFxAtPos(target.transform.position, clipName);
        }
        else
        {
            // Grouped playback is used only for the main hero with a positive groupId.
            if (groupId > 0 && isHeroMain)
            {
                SoundManager.Instance.PlaySoundFx(target, clipName, groupId, isLoop);

            }
            else
            {
                SoundManager.Instance.PlaySoundFx(target, clipName, isLoop);
            }
        }
    }

    public virtual void StopSoundFx(int type = -1)
    {
        if (m_unitMgr == null) return;
        if (m_unitMgr.curUnit == null || m_unitMgr.curUnit.soundFxTarget == null)
        {
            return;
        }
        // The default type of -1 is passed on unchanged.
        m_unitMgr.curUnit.StopSoundFx(type);
    }

    public void UpdateOwnBuff(int id)
    {
        SBuffManager.BuffEffect edata = m_kBM.GetEffectById(id);
        if (edata != null)
        {
            SEffectTimeout data = edata.GetEffect();
            if (data != null && data.m_go != null)
            {
                // Moves the buff effect to the current unit's local position, so it needs a
                // current unit.
                data.m_go.transform.localPosition = unitMgr.curUnit.gameObject.transform.localPosition;
            }
        }
    }

    public void SetAllBuffVisible(bool enable)
    {
        // Only enemies are affected; each buff effect is played and its object then shown or
        // hidden. Update calls the buff manager's own parameterless method instead.
        if (isEnemy)
        {
            Dictionary<int, SBuffManager.BuffData> bfdata = m_kBM.GetBuffDataList();
            foreach (KeyValuePair<int, SBuffManager.BuffData> v in bfdata)
            {
                if (v.Value != null && v.Value.effect != null && v.Value.effect.GetEffect() != null)
                {
                    v.Value.effect.GetEffect().Play();
                    GameObject go = v.Value.effect.GetEffect().m_go;
                    if (go != null)
                    {
                        ExtendFuncHelper.TrySetActive(go, enable);
                    }
                }
            }
        }
    }

    public virtual void ReceiveCommandMessage(int configId)
    {

    }

    public virtual void DealReflect(HeroBase hero)
    {

    } 

    public virtual void DealHook(HeroBase hero)
    {
        // Needs a current model unit to reach heroCtrl.
        heroCtrl.DealHook(hero);
    }

    public void UpdateSkillCd(int bulletid)
    {

    }

    public void UpdateSkillCd(int skillid, int cd)
    {
        // Every entry with a matching skill id gets the cooldown and the current level time, which
        // cdCD then counts down from, plus one spectator event per match.
        for (int i = 0; i < m_heroData.skillcdList.Count; i++)
        {
            if (m_heroData.skillcdList[i].info.id == skillid)
            {
                m_heroData.skillcdList[i].info.cd_time = cd;
                m_heroData.skillcdList[i].useTime = Time.timeSinceLevelLoad;
                m_heroData.skillcdList[i].timeCD = cd;
                if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null
                    && WatchManager.singleton.watchHero.id == this.id)
                {
                    GameDispatcher.Dispatch("skill_cd_set_watch", m_heroData.skillcdList[i].info);
                }
            }
        }
    }
}
