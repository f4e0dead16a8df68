/*
 * Runs the third-person model of another player's Zarya. It drives an energy visual controller and
 * plays hit reactions. SetGO rebuilds the energy controller on the slot named by the
 * "zarya_energy_effect_slot" config and subscribes to game-state changes. When the game begins,
 * energy is set to 300 through the overridden setter, which forwards it to the controller. Behit
 * throttles the hit animation and spawns distance-scaled hit effects. Release frees the controller
 * and removes the listener.
 */
using UnityEngine;

public class HeroModelUnitOtherZarya : HeroModelUnitOtherTV
{
    private ZaryaModelEnergy m_energyCtrl;

    private bool m_isPlayLine;
    private float m_oldHitOtherTime;

    protected override void SetGO(GameObject go)
    {
        base.SetGO(go);
        // A second SetGO releases the previous controller before building a new one.
        if (m_energyCtrl != null)
        {
            m_energyCtrl.Release();
        }
        m_energyCtrl = new ZaryaModelEnergy();
        m_energyCtrl.Init(this, ConfigMisc.GetValue("zarya_energy_effect_slot"));

        GameDispatcher.AddOrRemoveEventListener<GameState>("ow_gamestate_change", onGameStateChange, true);
    }

    override public float Energy
    {
        set
        {
            base.Energy = value;
            // The null check lets the setter run before SetGO has created the controller.
            if (m_energyCtrl!= null)
                m_energyCtrl.UpdateEnergy(value);
        }
    }

    void onGameStateChange(GameState state)
    {
        if (state == GameState.Begin)
        {
            // Setting energy through the property also updates the energy visual.
            Energy = 300f;

        }
    }

    public override void Behit(HeroBeHitParam param)
    {
        if (gameObject != null)
        {
            // The behit animation plays at most once per HitPlayTime seconds and never while
            // "fireon" is playing. The timestamp advances even when "fireon" blocks the animation.
            if (Time.realtimeSinceStartup - m_LastHitTime > m_hero.heroCfg.HitPlayTime)
            {
                if (!hero.modelUnit.aniCtrl.IsPlaying("fireon"))
                {
                   aniCtrl.Play("behit");
                }
                m_LastHitTime = Time.realtimeSinceStartup;

            }

            // A line-bullet hit fired by the local main hero returns here, after the animation
            // step, so no hit effect spawns.
            if (param.attacker.isHeroMain && param.bulletId == WeaponUnitGunZarya.BULLET_ID)
            {
                return;
            }

            Vector3 hitPos = param.hitPos;
            string effectName = SEffectManager.GetPlayerHitEffect(param.bulletId, param.hitInfo.bodyPart, true);
            var ef = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(effectName);
            if (ef != null)
            {
                var material = ConfigManager.GetConfig<ConfigMaterial>().GetLine(param.hitInfo.bodyPart);
                ef.Init(null, hitPos, Space.World);
                ef.Play();
                // When the callback runs, the effect is rescaled by its distance to the main
                // hero's centre. This only happens if the main hero and its model exist, a
                // material row was found, and HitEffectRange is neither 0 nor 1.
                ef.SetCallBack(obj =>
                {
                    if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && material != null && material.HitEffectRange != 0f && material.HitEffectRange != 1f)
                    {
                        ef.transform.localScale = SEffectManager.getHitScale(Vector3.Distance(HeroMain.singleton.centerPos, ef.transform.position), material.HitEffectMin, material.HitEffectMax, material.HitEffectRange);
                    }
                });
            }
        }
    }

    public bool isPlayLine
    {
        set
        {
            m_isPlayLine = value;
        }
    }

    override public void PlayHitOtherSound(bool isHead, int bullutId)
    {
        if (bullutId== WeaponUnitGunZarya.BULLET_ID)
        {
            // Line bullets hit continuously, so the hit sound plays at most once per
            // HIT_SOUND_INTERVAL seconds; other bullets always play it.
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
        // Passing false removes the listener that SetGO added with true.
        GameDispatcher.AddOrRemoveEventListener<GameState>("ow_gamestate_change", onGameStateChange, false);
    }

}
