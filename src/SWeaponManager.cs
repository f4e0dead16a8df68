/*
 * Builds and owns the weapon objects of one hero and tracks which of them is in hand. Init takes
 * each weapon config row that belongs to the hero's config id, creates the class that row names,
 * and stores the instance in m_cache under its weapon id. It then subscribes to model-loaded
 * events and tries to equip weapon 1. Most later calls forward to the current weapon or loop over
 * every cached weapon. Subclasses override SwitchWeapon, ReloadAmmo and the event hooks, and
 * Release removes the dispatcher listener that Init added.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class SWeaponManager : IManager
{
    /// <summary>
    /// Init must run before any other call, because it creates m_cache and m_lstCfg.
    /// SetWeaponSkinCfg reads the hero through the hero property, so m_hero has to be assigned
    /// before it runs.
    /// </summary>
    public virtual void Init(HeroBase hero, int heroCfgID)
    {
        m_cache = new Dictionary<int, SWeaponBase>();
        m_hero = hero;
        m_heroCfgID = heroCfgID;
        m_lstCfg = new List<ConfigWeaponLine>();
        SetWeaponSkinCfg();

        for (int i = 0; i < SGlobalConfig.weapon.m_dataArr.Length; ++i)
        {
            ConfigWeaponLine weaponCfg = SGlobalConfig.weapon.m_dataArr[i];
            // A hero whose config id is the reaper avatar's also takes the rows of
            // HeroOtherReaperAvatar.HeroMasterId, so it receives that hero's weapons as well as
            // any of its own.
            if (weaponCfg.HeroID == heroCfgID || (heroCfgID == HeroOtherReaperAvatar.HeroId && weaponCfg.HeroID == HeroOtherReaperAvatar.HeroMasterId))
            { 
                CreateWeapon(weaponCfg);
                m_lstCfg.Add(weaponCfg);
            }
        }

        // The listener is added before the first switch attempt. If that attempt fails because the
        // model is not ready, which the main-hero override checks, OnModelLoaded retries the
        // switch once the model arrives.
        AddEvent();
        SwitchDefaultWeapon();
    }

    public virtual void Reset()
    {
        // The reference is dropped without calling SwitchOff, so no weapon is in hand until the
        // next successful switch. Each cached weapon then resets its own state.
        m_curWeapon = null;

        foreach (KeyValuePair<int, SWeaponBase> kv in m_cache)
        {
            kv.Value.Reset();
        }
    }
    
    public virtual void PreLoadActionRes()
    {
        if (m_cache != null)
        {
            foreach (KeyValuePair<int, SWeaponBase> kv in m_cache)
            {
                kv.Value.PreLoadActionRes();
            }
        }
    }

    public virtual void ReviveData()
    {
        if (m_cache != null)
        {
            foreach (KeyValuePair<int, SWeaponBase> kv in m_cache)
            {
                kv.Value.ReviveData();
            }
        }
    }

    /// <summary>
    /// Returns null for an id with no cached weapon.
    /// </summary>
    public SWeaponBase GetWeapon(int id)
    {
        if (m_cache.ContainsKey(id))
            return m_cache[id];

        return null;
    }

    public virtual void Release()
    {
        // The flag is set before anything else. Timer callbacks in subclasses that fire later can
        // then see that the manager is gone and leave the hero alone.
        m_released = true;

        if (m_cache != null)
        {
            foreach (KeyValuePair<int, SWeaponBase> kv in m_cache)
            {
                kv.Value.Release();
            }

            // Every weapon is released before the cache is emptied. After that, GetWeapon returns
            // null and loops over m_cache do nothing.
            m_cache.Clear();
        }

        RemoveEvent();
    }

    //添加事件
    protected virtual void AddEvent()
    {
        GameDispatcher.AddEventListener<HeroModelUnit>("hero_model_unit_loaded", this.OnModelLoaded);
    }

    protected virtual void RemoveEvent()
    { 
        GameDispatcher.RemoveEventListener<HeroModelUnit>("hero_model_unit_loaded", this.OnModelLoaded);
    }

    /// <summary>
    /// Only the weapon in hand is updated each frame.
    /// </summary>
    public virtual void Update()
    {
        if (curWeapon != null)
        {
            curWeapon.Update();
        }
    }

    public virtual void PreInitAllWeapon() 
    {

    }

    private void CreateWeapon(ConfigWeaponLine wl)
    {
        string clientClass = wl.ClientClass;

        // A row with no ClientClass falls back to the base weapon class.
        if (clientClass.IsNullOrEmpty())
        {
            clientClass = "SWeaponBase";
        }

        // Type.GetType resolves the stored name. An unknown name yields null, and CreateInstance
        // then throws. A type that is not an SWeaponBase leaves obj null, so the Init call on the
        // next line throws.
        Type t = Type.GetType(clientClass);
        SWeaponBase obj = Activator.CreateInstance(t) as SWeaponBase;

        obj.Init(wl, m_hero);
        // Dictionary.Add throws when a second weapon has the same id, so the rows picked for one
        // hero must carry distinct weapon ids.
        m_cache.Add(obj.id, obj);
    }

    //切换武器,武器对象之间的切换
    protected virtual bool SwitchWeapon(int id)
    {
        // Returns true only when a different cached weapon was put in hand. A dead or frozen hero,
        // an unknown id, or the weapon already held all return false and change nothing.
        if (hero.heroData.alive == false || hero.heroData.freeze == true)
        {
            return false;
        }

        if (m_cache.ContainsKey(id) == false)
        {
            return false;
        }

        if (curWeapon != null && curWeapon.id == id)
        {
            return false;
        }

        SWeaponBase newWeapon = m_cache[id];

        if (null == newWeapon)
        {
            Logger.Error("Can't get weapon " + id);
            return false;
        }

        if (curWeapon == newWeapon)
        {
            Logger.Error("The same weapon, no need to switch");
            return false;
        }

        // The old weapon is switched off before m_curWeapon changes. Switch(true) then activates
        // the new one.
        if (curWeapon != null)
        {
            curWeapon.SwitchOff();
        }

        m_curWeapon = newWeapon;
        newWeapon.Switch(true);
        return true;
    }

    //换子弹
    public virtual bool ReloadAmmo()
    {
        // The result is whatever the current weapon's ReloadAmmo returns. With nothing in hand it
        // logs and returns false.
        if (curWeapon == null)
        {
            Logger.Error("ReloadAmmo curWeapon is null");
            return false;
        }

        return curWeapon.ReloadAmmo();
    }

    //立刻停止正在进行的换弹，SWitchWeapon需要调用
    public virtual void StopReloadAmmo()
    {
        // The hero's reload flag is cleared even when no weapon is held. The method returns early
        // only when the hero or its data is missing.
        if (null == hero || null == hero.heroData)
        {
            return;
        }

        hero.status.reloadWeapon = false;

        if (curWeapon != null)
        {
            curWeapon.StopReloadAmmo();
        }
    }

    //当模型加载的时候：
    private void OnModelLoaded(HeroModelUnit heroModel)
    {
        // The event is broadcast for every hero's model, so only this manager's hero is handled,
        // and only while it has no weapon in hand.
        if (heroModel.hero != hero)
        {
            return;
        }

        if (curWeapon == null)
        {
            SwitchDefaultWeapon();
        }
    }


    //上帝模式：强制更改武器
    public virtual void SwitchWeaponForce(int id)
    { 
        // A different weapon is switched off and the reference cleared first, so the same-weapon
        // check in SwitchWeapon cannot block the switch. If that switch then fails on its alive or
        // freeze checks, no weapon is left in hand. Asking for the weapon already held calls
        // Switch on it again, passing true when its model is not loaded and false when it is.
        if(null == hero||null== hero.heroData)
        {
            return;
        }
        if(null != curWeapon)
        {
            if(curWeapon.id != id)
            {
                curWeapon.SwitchOff();
                curWeapon = null;
                SwitchWeapon(id);
            }else
            {
                curWeapon.Switch(!curWeapon.modelUnitMgr.modelLoaded);
            }
        }else 
        {
            SwitchWeapon(id);
        }
    }

    //切换到默认武器
    public virtual void SwitchDefaultWeapon()
    {
        // Weapon id 1 is the default. The call returns false without logging if the hero has no
        // weapon with that id.
        SwitchWeapon(1);
    }

    //打断技能
    public bool BreakNonParalleActions(List<string> skillCodes)
    {
        // Returns the current weapon's answer. With no weapon it returns false, and when logging
        // is on it logs the skill codes joined with no separator.
        if (curWeapon != null) 
        {
            return curWeapon.BreakNonParallelActions(skillCodes);

        }
        if (Logger.IsShowLog)
        {
            Logger.Log("BreakNonParalleActions curWeapon == null {0}", string.Concat(skillCodes.ToArray())); 
        }
        return false;
    }

    protected virtual void SetWeaponSkinCfg()
    {
        // The first display-part skin id wins. If none is found and the hero has a model config,
        // the model's WeaponSkin id is looked up instead.
        List<int> weaponSkinIds = hero.heroData.GetDispPartData<ConfigItemWeaponSkinLine>();
        if (weaponSkinIds != null && weaponSkinIds.Count > 0)
        {
            m_weaponSkinCfg = ConfigManager.GetConfig<ConfigItemWeaponSkin>().GetLine(weaponSkinIds[0]);
        }
        if (m_weaponSkinCfg == null && hero.heroModelCfg != null)
        {
            m_weaponSkinCfg = ConfigManager.GetConfig<ConfigItemWeaponSkin>().GetLine(hero.heroModelCfg.WeaponSkin);
        }
        else
        {
            Logger.Log("Hero WeaponSkin is null hero.id:" + hero.id);
        }
    }

    public virtual void ClearState()
    {
        if (curWeapon != null)
        {
            curWeapon.ClearState();
        }
    }

    public virtual void ClearMotion()
    {
        if (curWeapon != null)
        {
            curWeapon.ClearMotion();
        }
    }

    //当前武器
    public SWeaponBase curWeapon
    {
        get
        {
            return m_curWeapon;
        }

        protected set
        {
            m_curWeapon = value;
        }
    }

    protected virtual HeroBase hero
    {
        get
        {
            return m_hero;
        }
    }

    protected bool released
    {
        get
        {
            return m_released;
        }
    }

    /// <summary>
    /// Callers get the manager's own list rather than a copy, so changing it changes the manager's
    /// record.
    /// </summary>
    public List<ConfigWeaponLine> weaponCfgs
    {
        get
        {
            return m_lstCfg;
        }
    }
    public ConfigItemWeaponSkinLine weaponSkinCfg
    {
        get
        {
            return m_weaponSkinCfg;
        }
    }

    //缓存列表
    protected Dictionary<int, SWeaponBase> m_cache;
    protected HeroBase m_hero;
    protected int m_heroCfgID;
    /// <summary>
    /// Null until a switch succeeds, and null again after Reset.
    /// </summary>
    protected SWeaponBase m_curWeapon;
    /// <summary>
    /// Holds the config rows that produced weapons, in config order.
    /// </summary>
    protected List<ConfigWeaponLine> m_lstCfg;
    protected ConfigItemWeaponSkinLine m_weaponSkinCfg;
    /// <summary>
    /// Set only by Release; subclasses read it through released inside timer callbacks.
    /// </summary>
    protected bool m_released;
}
