/*
 * Sets up the main hero's first-view model for one hero. HeroMainZarya shows that model as a
 * HeroModelUnitMainZarya. The model unit owns an energy effect manager that follows every write to
 * Energy. It listens for game-state changes from SetGO until Release, refills energy to 300 when a
 * match begins, and limits how often hit sounds play for one bullet type.
 */
using UnityEngine;

public class HeroMainZarya : HeroMain
{
    public override void Init(HeroInitParam param)
    {
        base.Init(param);
    }

    public override void ShowModelUnitFV()
    {
        // Without a first-view model name, no model unit is created.
        if (modelFV.IsNullOrEmpty()) return;
        unitMgr.ShowModelUnit<HeroModelUnitMainZarya>(modelFV);
    }
}

public class HeroModelUnitMainZarya : HeroModelUnitMain
{
    ZaryaModelEnergy EnergyMgr;
    float playHitOtherSoundTime;
    protected override void SetGO(GameObject go)
    {
        base.SetGO(go);
        // SetGO can run again for a new GameObject, so any old energy manager is released before a
        // new one is bound to this unit and the configured effect slot.
        if (EnergyMgr != null) EnergyMgr.Release();
        EnergyMgr = new ZaryaModelEnergy();
        EnergyMgr.Init(this, ConfigMisc.GetValue("zarya_energy_effect_slot_main"));
        GameDispatcher.AddOrRemoveEventListener<GameState>("ow_gamestate_change", OnGameStateChange, true);
    }

    public override float Energy
    {
        set
        {
            base.Energy = value;
            EnergyMgr.UpdateEnergy(value);
        }
    }

    void OnGameStateChange(GameState state)
    {
        // This goes through the property, not a field, so the energy effect also updates to 300.
        if (state == GameState.Begin)
            Energy = 300;
    }

    public override void PlayHitOtherSound(bool isHead, int bullutId)
    {
        // Only this weapon's bullet is throttled; every other bullet goes straight to the base
        // sound.
        if (bullutId == WeaponUnitGunZarya.BULLET_ID)
        {
            // This uses real time since startup. With an interval of 0.2, hits at 1.0 and 1.1 play
            // one sound and a hit at 1.3 plays again.
            if (Time.realtimeSinceStartup - playHitOtherSoundTime > WeaponUnitGunZarya.HIT_SOUND_INTERVAL)
            {
                playHitOtherSoundTime = Time.realtimeSinceStartup;
                base.PlayHitOtherSound(isHead, bullutId);
            }
        }
        else
        {
            base.PlayHitOtherSound(isHead, bullutId);
        }
    }

    public override void Release()
    {
        base.Release();
        if (EnergyMgr != null) EnergyMgr.Release();
        GameDispatcher.AddOrRemoveEventListener<GameState>("ow_gamestate_change", OnGameStateChange, false);
    }
}
