/*
 * Keeps a weapon's models in two lists, one for each hero view type, and forwards visual commands
 * to the list matching the hero's current modelUnitType. Those commands are color, alpha, outline,
 * layer, visibility and animation. Init must run first: it takes the hero, weapon and config and
 * creates the units, and Release releases and empties them. PlayFire chooses which unit fires from
 * the weapon's FireMode and plays the bullet's sound at a slot. It then plays the unit fire
 * effects and the hero's fire animation. Slot, transform and sound lookups read the first unit of
 * the current list, and a one-shot callback runs once every unit in that list has loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class SWeaponModelUnitManager : IManager
{
    protected HeroBase m_hero;
    protected SWeaponBase m_weapon;
    protected ConfigWeaponLine m_wl;

    /// <summary>
    /// Both lists are built with the same indices, so index i in either list is the same weapon
    /// slot.
    /// </summary>
    protected List<WeaponModelUnit> m_lstModelUnitTV;
    protected List<WeaponModelUnit> m_lstModelUnitFV;

    protected ConfigItemWeaponSkinLine m_weaponSkinConifg;

    /// <summary>
    /// Alternates the firing unit when FireMode is 1; Reset sets it back to 0.
    /// </summary>
    private int m_shootCount = 0;
    private int soundNumber = 0;

    /// <summary>
    /// Multicast callback, cleared after its first invoke in DoWeaponModelUnitLoaded.
    /// </summary>
    protected Action<WeaponModelUnit> m_resLoadedCallBack;



    /// <summary>
    /// The hero comes from the weapon, and SetSkinConfig reads m_hero, so it must follow these
    /// assignments.
    /// </summary>
    public virtual void Init(SWeaponBase weapon, ConfigWeaponLine wl)
    {
        m_weapon = weapon;
        m_hero = weapon.hero;
        m_wl = wl;
        m_lstModelUnitTV = new List<WeaponModelUnit>();
        m_lstModelUnitFV = new List<WeaponModelUnit>();
        SetSkinConfig();
        // FireMode above 0 gives two units per list, for example FireMode 1 gives idx 0 and 1 in
        // each list; FireMode 0 gives one.
        int num = wl.FireMode > 0 ? 2 : 1;
        for (int i = 0; i < num; i++)
        {
            // GetModelUnitInstance is called once per list for each index, so subclasses can
            // supply their own unit type.
            WeaponModelUnit weaponModelUnit = this.GetModelUnitInstance();
            weaponModelUnit.Init(new WeaponModelUnitInitParam
            {
                weapon = weapon,
                cfgWeapon = wl,
                idx = i
            });
            m_lstModelUnitTV.Add(weaponModelUnit);
            WeaponModelUnit weaponModelUnit2 = this.GetModelUnitInstance();
            weaponModelUnit2.Init(new WeaponModelUnitInitParam
            {
                weapon = weapon,
                cfgWeapon = wl,
                idx = i
            });
            m_lstModelUnitFV.Add(weaponModelUnit2);
        }
    }


    /// <summary>
    /// Releases every unit in both view lists, not only the current one, and drops any pending load
    /// callback.
    /// </summary>
    public virtual void Release()
    {
        for (int i = 0; i < m_lstModelUnitTV.Count; i++)
        {
            m_lstModelUnitTV[i].Release();
        }
        m_lstModelUnitTV.Clear();
        for (int i = 0; i < m_lstModelUnitFV.Count; i++)
        {
            m_lstModelUnitFV[i].Release();
        }
        m_lstModelUnitFV.Clear();
        m_resLoadedCallBack = null;
    }

    /// <summary>
    /// This and the following setters skip silently when lstModelUnit is null, which happens with
    /// no hero or with a view type that is neither TV nor FV.
    /// </summary>
    public void SetXRayColor(Color32 color)
    {
        if (lstModelUnit != null)
        {
            for (int i = 0, count = lstModelUnit.Count; i < count; i++)
            {
                lstModelUnit[i].SetModelColor(color);
            }
        }
    }


    public void SetMatAlpha(float alpha)
    {
        if (lstModelUnit != null)
        {
            for (int i = 0, count = lstModelUnit.Count; i < count; i++)
            {
                lstModelUnit[i].SetModelAlpha(alpha);
            }
        }
    }

    public void ShowBanding(bool isShow, int type = -1)
    {
        if (lstModelUnit != null)
        {
            for (int i = 0, count = lstModelUnit.Count; i < count; i++)
            {
                lstModelUnit[i].OnHasSkillModelOutline(isShow, type);
            }
        }
    }

    public void OnHeroOutColorChange(Vector4 color)
    {
        if (lstModelUnit != null)
        {
            for (int i = 0, count = lstModelUnit.Count; i < count; i++)
            {
                lstModelUnit[i].BindHeroModelUnit_(color);
            }
        }
    }

    public void SetLayer(int layer)
    {
        if (lstModelUnit != null)
        {
            for (int i = 0, count = lstModelUnit.Count; i < count; i++)
            {
                lstModelUnit[i].SetLayer(layer);
            }
        }
    }




    /// <summary>
    /// The next FireMode 1 shot starts again on unit 0.
    /// </summary>
    public void Reset()
    {
        m_shootCount = 0;
    }
    public void Update()
    {
    }
    public void SetActive(bool val)
    {
        List<WeaponModelUnit> ls = lstModelUnit;
        foreach (var item in ls)
        {
            item.SetActive(val);
        }
    }
    /// <summary>
    /// Binds each unit of the current view list to the hero's model unit.
    /// </summary>
    public void Attach2Hero()
    {
        HeroModelUnit hmu = m_weapon.hero.modelUnit;
        List<WeaponModelUnit> ls = lstModelUnit;
        foreach (var item in ls)
        {
            item.BindHeroModelUnit(hmu);
        }
    }
    public void StopAni()
    {
        List<WeaponModelUnit> ls = lstModelUnit;
        foreach (var item in ls)
        {
            item.JumpAniToEnd();
        }
    }
    public void PlaySwitchAni()
    {
        List<WeaponModelUnit> ls = lstModelUnit;
        foreach (var item in ls)
        {
            item.PlayAni(m_wl.SwitchAni);
        }
    }
    public void PlayAnim(string name)
    {
        List<WeaponModelUnit> ls = lstModelUnit;
        foreach (var item in ls)
        {
            item.PlayAni(name);
        }
    }
    /// <summary>
    /// animIdx -1 means every unit fires. Example for FireMode 1: calls see m_shootCount 0, 1, 2
    /// and pick units 0, 1, 0. Any FireMode other than 0, 1 or 2 keeps animIdx 0, the first unit.
    /// </summary>
    public virtual void PlayFire(ConfigBulletLine bulletCfg, int fireIndex, bool playAni = true)
    {
        int animIdx = 0;
        if (weaponCfg.FireMode == 0 || weaponCfg.FireMode == 2)
        {
            animIdx = -1;
        }
        else if (weaponCfg.FireMode == 1)
        {
            animIdx = this.m_shootCount++ % 2;
        }

        if (bulletCfg.SoundTarget == 1)//附在角色槽位的音效
        {
            // The slot name is lowercased before lookup; GetSoundSlot may fall back to a slot on
            // the hero model.
            GameObject slotSoundGo = this.GetSoundSlot(bulletCfg.BulletFxSlot.ToLower());

            if (slotSoundGo != null && !string.IsNullOrEmpty(bulletCfg.SoundFx))
            {
                if (bulletCfg.SoundCount == 0)
                {
                    soundNumber++;
                    // Repeats are scheduled 0.15 s apart; for example, SoundRepeatCount 3 plays at
                    // 0, 0.15 and 0.30 s.
                    if (bulletCfg.SoundRepeatCount > 0)
                    {
                        for (int i = 0; i < bulletCfg.SoundRepeatCount; i++)
                        {
                            float delayTime = i * 0.15f;
                            TimerManager.SetTimeOut(delayTime, () => { SoundManager.Instance.PlayMixSoundFx(slotSoundGo, bulletCfg.SoundFx, "", false, true); }, false);
                        }
                    }
                    else
                    {
                        SoundManager.Instance.PlayMixSoundFx(slotSoundGo, bulletCfg.SoundFx, "", false, true);
                    }
                }
                else
                {
                    // With SoundCount set, each play appends a random suffix. Range's int upper
                    // bound is exclusive, so SoundCount 3 yields "fx1" to "fx3". It plays once per
                    // SoundRepeatCount.
                    soundNumber++;
                    for (int i = 0; i < bulletCfg.SoundRepeatCount; i++)
                    {
                        float delayTime = i * 0.15f;
                        TimerManager.SetTimeOut(delayTime, () => { SoundManager.Instance.PlayMixSoundFx(slotSoundGo, bulletCfg.SoundFx + UnityEngine.Random.Range(1, bulletCfg.SoundCount + 1), "", false, true); }, false);
                    }
                }
            }
        }
        else if (bulletCfg.SoundTarget == 2)//附在模型位置的音效
        {
            // SoundTarget 2 plays on the first unit's loaded model object.
            GameObject weaponGo = this.GetBogySoundSlot();
            if (weaponGo != null)
            {
                soundNumber++;
                SoundManager.Instance.PlaySoundFx(weaponGo, bulletCfg.SoundFx, false);
            }
        }

        // Unit fire effects play even when playAni is false; that flag only gates the hero
        // animation.
        this.PlayFireAniEffect(bulletCfg, animIdx, fireIndex);

        if (playAni)
        {
            string ani = this.GetFireAni(this.m_weapon.hero, bulletCfg, fireIndex);
            PlayFireAni(ani);
        }
    }
    /// <summary>
    /// Empty names are skipped, which covers GetFireAni's out-of-range case; subclasses override
    /// this to change the animation.
    /// </summary>
    public virtual void PlayFireAni(string ani)
    {
        if (!string.IsNullOrEmpty(ani))
            this.m_weapon.hero.modelUnit.aniCtrl.PlayAni(ani, -1, 0f);
    }
    public void PlayReloadAni(string reloadAni)
    {
        List<WeaponModelUnit> ls = lstModelUnit;
        foreach (var item in ls)
        {
            item.PlayAni(reloadAni);
        }
    }
    /// <summary>
    /// The slot is looked up on the first unit only. The effect is placed at the slot's local
    /// origin and uses the slot's layer.
    /// </summary>
    public void PlayReloadEffect(string reloadEffect, string slot)
    {
        if (string.IsNullOrEmpty(reloadEffect) || string.IsNullOrEmpty(slot))
            return;
        Transform slotTran = GetSlot(slot);
        if (slotTran == null)
        {
            Logger.Error("get slot is null cheack config slot = " + slot);
            return;
        }
        SEffectTimeout eff = SEffectManager.singleton.GetEffect<SEffectTimeout>(reloadEffect);
        if (eff != null)
        {
            eff.Init(slotTran, Vector3.zero, Space.Self, slotTran.gameObject.layer);
            eff.Play();
        }
    }
    /// <summary>
    /// Always uses the "sound_fire" slot with the weapon config's ReloadSoundFx.
    /// </summary>
    public void PlayRelaodSound()
    {
        GameObject soundObj = this.GetSoundSlot("sound_fire");
        if (soundObj != null)
        {
            soundNumber++;
            SoundManager.Instance.PlaySoundFx(soundObj, this.weaponCfg.ReloadSoundFx, false);
        }
    }
    /// <summary>
    /// Units that have not finished loading are left untouched.
    /// </summary>
    public virtual void ClearState()
    {
        List<WeaponModelUnit> ls = lstModelUnit;
        foreach (var item in ls)
        {
            if (item.IsLoad())
            {
                item.JumpAniToEnd();
            }
        }
    }
    private void PlayFireAniEffect(ConfigBulletLine bulletCfg, int animIdx, int fireIndex)
    {
        List<WeaponModelUnit> ls = lstModelUnit;

        // For a single index, the list must have that many units; Init creates two only when
        // FireMode is above 0.
        if (animIdx == -1)
        {
            foreach (var item in ls)
            {
                item.PlayFire(bulletCfg, fireIndex);
            }
        }
        else
        {
            ls[animIdx].PlayFire(bulletCfg, fireIndex);
        }
    }
    /// <summary>
    /// isFV picks FireAniHM, otherwise FireAniHO. A fireIndex at or past the array length returns
    /// an empty string instead of indexing out of range.
    /// </summary>
    private string GetFireAni(HeroBase hero, ConfigBulletLine bulletCfg, int fireIndex)
    {
        if (hero.isFV)
        {
            if (bulletCfg.FireAniHM.Length <= fireIndex)
                return string.Empty;
            return bulletCfg.FireAniHM[fireIndex];
        }
        else
        {
            if (bulletCfg.FireAniHO.Length <= fireIndex)
                return string.Empty;
            return bulletCfg.FireAniHO[fireIndex];
        }
    }

    //获取槽位置
    public bool GetSlotPosition(string slotName, out Vector3 pos, HeroModelUnit heroModelUnit = null)
    {
        // pos stays Vector3.zero when the method returns false. The weapon's cached slot is tried
        // first, then the optional hero model unit's slot.
        pos = Vector3.zero;
        var wm = lstModelUnit[0];
        var slot = wm.GetCacheGo(slotName);
        if (slot == null)
        {
            if (heroModelUnit != null)
                slot = heroModelUnit.GetSlot(slotName);
            {
                if (slot == null)
                    return false;
            }

        }
        pos = slot.position;
        return true;
    }
    //获取槽
    public Transform GetSlot(string slotName)
    {
        var wm = lstModelUnit[0];
        return wm.GetCacheGo(slotName);
    }
    public Transform GetTran(string name)
    {
        var wm = lstModelUnit[0];
        GameObject go = wm.GetLoadedGO();
        if (go == null)
        {
            Logger.Error("WeaponModelUnitManager GetTran:" + name + "    Err, gameObject is null");
            return null;
        }
        // The path is fixed: the named bone must sit under b_root/b_body in the loaded model.
        return wm.GetLoadedGO().transform.Find(string.Format("{0}/{1}/{2}", "b_root", "b_body", name));//死的，注意底层属性
    }
    protected GameObject GetSoundSlot(string slotName)
    {
        var wm = lstModelUnit[0];
        // Returns null when the first unit, the hero or its model unit is absent.
        if (wm == null || this.m_hero == null || this.m_hero.modelUnit == null)
        {
            return null;
        }
        Transform slot = GetSlot(slotName);
        // An inactive weapon slot is treated as missing, and the hero model unit's slot of the
        // same name is used through GetSlotOrCreate.
        if (slot != null && slot.gameObject.activeInHierarchy)
            return slot.gameObject;
        else
        {
            var slot1 = this.m_hero.modelUnit.GetSlotOrCreate(slotName);
            return slot1.gameObject;
        }
    }

    protected GameObject GetBogySoundSlot()
    {
        var wm = lstModelUnit[0];
        if (wm == null)
        {
            return null;
        }
        return wm.GetLoadedGO();
    }

    /// <summary>
    /// Index -1 toggles every unit's renderers; any other value targets only that index.
    /// </summary>
    public void Visible(bool value, int index = -1)
    {
        if (index == -1)
        {
            foreach (var unit in lstModelUnit)
            {
                unit.SetMeshRendererEnable(value);
            }
        }
        else
        {
            lstModelUnit[index].SetMeshRendererEnable(value);
        }
    }

    public bool modelLoaded
    {
        get
        {
            // ANDs IsLoad over the current list, so an empty list counts as loaded.
            bool loaded = true;
            for (int i = 0; i < lstModelUnit.Count; i++)
            {
                loaded &= lstModelUnit[i].IsLoad();
            }
            return loaded;
        }
    }

    /// <summary>
    /// Selects the list from m_hero.modelUnitType each time it is read, so switching view type
    /// switches which units every method affects.
    /// </summary>
    public List<WeaponModelUnit> lstModelUnit
    {
        get
        {
            if (m_hero == null)
            {
                return null;
            }
            if (m_hero.modelUnitType == EModelUnitType.TV)
            {
                return m_lstModelUnitTV;
            }
            else if (m_hero.modelUnitType == EModelUnitType.FV)
            {
                return m_lstModelUnitFV;
            }
            return null;
        }
    }

    private SWeaponBase weapon
    {
        get
        {
            return m_weapon;
        }
    }

    private HeroBase hero
    {
        get
        {
            return m_hero;
        }
    }

    private ConfigWeaponLine weaponCfg
    {
        get
        {
            return m_wl;
        }
    }


    protected virtual WeaponModelUnit GetModelUnitInstance()
    {
        return new WeaponModelUnit();
    }

    public ConfigItemWeaponSkinLine weaponSkinConifg
    {
        get
        {
            return m_weaponSkinConifg;
        }
    }

    /// <summary>
    /// Callbacks accumulate until the next completed load invokes them together.
    /// </summary>
    public void AddResLoadedCallBack(Action<WeaponModelUnit> cb)
    {
        if (m_resLoadedCallBack == null)
        {
            m_resLoadedCallBack = cb;
        }
        else
        {
            m_resLoadedCallBack += cb;
        }
    }

    /// <summary>
    /// Each unit's load reports here. Callbacks fire only after all units are loaded, receive the
    /// unit that reported, and are then cleared.
    /// </summary>
    public void DoWeaponModelUnitLoaded(WeaponModelUnit unit)
    {
        if (modelLoaded)
        {
            if (m_resLoadedCallBack != null)
            {
                m_resLoadedCallBack.Invoke(unit);
                m_resLoadedCallBack = null;
            }
        }
    }
    #region Skin Config
    /// <summary>
    /// Prefers the first weapon skin id in the hero's display-part data, then the hero model
    /// config's WeaponSkin. It logs an error if neither resolves to a config line.
    /// </summary>
    private void SetSkinConfig()
    {
        var list = m_hero.heroData.GetDispPartData<ConfigItemWeaponSkinLine>();
        if (list != null && list.Count > 0)
        {
            var weaponSkinDispLine = ConfigManager.GetConfig<ConfigItemWeaponSkin>().GetLine(list[0]);
            if (weaponSkinDispLine != null)
            {
                m_weaponSkinConifg = weaponSkinDispLine;
            }
        }
        if (m_weaponSkinConifg == null)
        {
            var heroModelCfg = m_weapon.hero.heroModelCfg;
            var weaponSkinLine = ConfigManager.GetConfig<ConfigItemWeaponSkin>().GetLine(heroModelCfg.WeaponSkin);
            if (weaponSkinLine != null)
            {
                m_weaponSkinConifg = weaponSkinLine;
            }
            else
            {
                Logger.Error("找不到武器皮肤 heroId:" + m_hero.heroData.heroCfgID + "   actorId:" + m_hero.id);
            }
        }
    }
    #endregion
}
