/*
 * Keeps one HeroModelUnit per model name for a hero and tracks which one is current. The
 * constructor starts with a unit that has an empty model name, and that unit is not added to the
 * dictionary. ShowModelUnit deactivates the current unit, then either reuses the stored unit for
 * the model after a Reset or creates and initialises a new one. The new current unit is activated
 * and snapped to the hero's position and yaw only when the hero is alive. Update and ClearState
 * forward to the current unit, and Release releases the units in the dictionary.
 */
using System;
using System.Collections.Generic;

public class HeroModelUnitManager : IManager
{
    private HeroModelUnit m_curUnit;
    private Dictionary<string, HeroModelUnit> m_unitDict = new Dictionary<string, HeroModelUnit>();
    private HeroBase m_hero;

    public HeroModelUnitManager(HeroBase hero)
    {
        this.m_hero = hero;
        // This starting unit is never put in m_unitDict, so GetUnit cannot return it.
        HeroModelUnitInitParam param = default(HeroModelUnitInitParam);
        param.model = string.Empty;
        param.hero = m_hero;
        HeroModelUnit heroModelUnit = new HeroModelUnit();
        heroModelUnit.Init(param);
        this.m_curUnit = heroModelUnit;
    }

    public void Reset()
    {
    }

    public void Release()
    {
        foreach(KeyValuePair<string, HeroModelUnit> current in this.m_unitDict) {
            current.Value.Release();
        }
        this.m_curUnit = null;
    }

    public void Update()
    {
        if(this.curUnit != null) {
            this.curUnit.Update();
        }
    }

    public void ShowModelUnit<T>(string model) where T : HeroModelUnit, new()
    {
        // An empty model name is logged with the hero's ids and leaves the current unit unchanged.
        if(ExtendFuncHelper.IsNullOrEmpty(model)) {
            Logger.Error(string.Concat(new object[]
            {
                "HeroID:",
                this.m_hero.id,
                " cfgId:",
                this.m_hero.heroData.heroCfgID,
                "  ",
                (this.m_hero.heroCfg != null) ? this.m_hero.heroCfg.DispName : string.Empty,
                "  model is null or empty"
            }), null);
            return;
        }
        if(this.m_curUnit != null) {
            this.m_curUnit.active = false;
            this.m_curUnit = null;
        }
        HeroModelUnit heroModelUnit = null;
        // T matters only the first time a model name is shown; later calls reuse the stored unit
        // whatever T is.
        if(!this.m_unitDict.TryGetValue(model, out heroModelUnit)) {
            heroModelUnit = Activator.CreateInstance<T>();
            HeroModelUnitInitParam param = default(HeroModelUnitInitParam);
            param.model = model;
            param.hero = this.m_hero;
            // The unit is stored and made current before Init runs.
            this.m_unitDict.Add(model, heroModelUnit);
            this.m_curUnit = heroModelUnit;
            this.m_curUnit.Init(param);
        } else {
            heroModelUnit.Reset();
            this.m_curUnit = heroModelUnit;
        }
        // A dead hero's unit stays inactive and is not moved to the hero's position.
        this.m_curUnit.active = this.m_hero.heroData.alive;
        if(this.m_curUnit.active) {
            this.m_curUnit.SetPosNow(this.m_hero.heroData.pos);
            this.m_curUnit.SetRotNow(this.m_hero.heroData.eulerAngle.y);
        }
    }

    public void ClearState()
    {
        if(this.curUnit != null) {
            this.curUnit.ClearState();
        }
    }

    public void HideCurModelUnit()
    {
    }

    public HeroModelUnit curUnit
    {
        get
        {
            return this.m_curUnit;
        }
    }

    /// <summary>
    /// Returns null for a model that was never shown.
    /// </summary>
    public HeroModelUnit GetUnit(string model)
    {
        HeroModelUnit result = null;
        this.m_unitDict.TryGetValue(model, out result);
        return result;
    }
}
