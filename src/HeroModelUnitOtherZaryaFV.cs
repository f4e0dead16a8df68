/*
 * First-person counterpart of the third-person Zarya model. It uses the
 * "zarya_energy_effect_slot_main" slot for the energy visual, resets energy to 300 when the game
 * begins, and throttles line-bullet hit sounds. Release frees the controller and unsubscribes.
 */
using UnityEngine;
public class HeroModelUnitOtherZaryaFV : HeroModelUnitOtherFV
{
    private ZaryaModelEnergy m_energyCtrl;

    private float m_oldHitOtherTime;

    protected override void SetGO(GameObject go)
    {
        base.SetGO(go);
        if (m_energyCtrl != null)
        {
            m_energyCtrl.Release();
        }
        m_energyCtrl = new ZaryaModelEnergy();
        m_energyCtrl.Init(this, ConfigMisc.GetValue("zarya_energy_effect_slot_main"));


        GameDispatcher.AddOrRemoveEventListener<GameState>("ow_gamestate_change", onGameStateChange, true);
        
    }

    override public float Energy
    {
        set
        {
            base.Energy = value;
            // There is no null check here, so the setter must only run after SetGO has created the
            // controller.
            m_energyCtrl.UpdateEnergy(value);
        }
    }

    void onGameStateChange(GameState state)
    {
        if (state == GameState.Begin)
        {
            // The Begin reset goes through the setter, so the energy visual updates too.
            Energy = 300f;

        }
    }

    override public void PlayHitOtherSound(bool isHead, int bullutId)
    {
        if (bullutId == WeaponUnitGunZarya.BULLET_ID)
        {
            // Throttles line-bullet hit sounds to once per HIT_SOUND_INTERVAL seconds.
            if (Time.realtimeSinceStartup - m_oldHitOtherTime > WeaponUnitGunZarya.HIT_SOUND_INTERVAL)
            {
                m_oldHitOtherTime = Time.realtimeSinceStartup;

                base.PlayHitOtherSound(isHead, bullutId);
            }
        }
        else
        {
            base.PlayHitOtherSound(isHead, bullutId);
        }

    }

    override public void Release()
    {
        base.Release();
        if (m_energyCtrl != null)
        {
            m_energyCtrl.Release();
        }
        GameDispatcher.AddOrRemoveEventListener<GameState>("ow_gamestate_change", onGameStateChange, false);
    }

}
