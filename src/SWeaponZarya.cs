/*
 * Implements Zarya's beam gun, which fires continuously. SWeaponZarya installs a custom model-unit
 * manager, which replays the fire animation only after a pause in firing. WeaponModelUnitZarya
 * keeps one looping muzzle effect. Each shot restarts a timeout, and the effect stops once no shot
 * arrives within the configured "zarya_weapon_line_alive_time".
 */
using UnityEngine;

public class SWeaponZarya : SWeaponGun
{
    private WeaponModelUnitZarya m_modw;
    public override void Init(ConfigWeaponLine wl, HeroBase hero)
    {
        base.Init(wl, hero);
    }

    public override void InitWeaponModelUnitManager(ConfigWeaponLine wl)
    {
        m_modelUnitMgr = new SZaryaWeaponModelUnitManager();
        // The manager is initialised and attached to the hero before it is registered with m_im.
        m_modelUnitMgr.Init(this, wl);
        m_modelUnitMgr.Attach2Hero();
        m_im.Register(m_modelUnitMgr);
    }

}


public class SZaryaWeaponModelUnitManager: SWeaponModelUnitManager
{

    private float m_timeSinceStartup = 0;
    /// <summary>
    /// The value is parsed with the invariant culture, so a value like "0.3" reads the same in
    /// every locale.
    /// </summary>
    private float m_connAniTime = float.Parse(ConfigMisc.GetValue("zarya_weapon_line_alive_time"), System.Globalization.CultureInfo.InvariantCulture);
    protected override WeaponModelUnit GetModelUnitInstance()
    {
        return new WeaponModelUnitZarya();
    }

    public override void PlayFire(ConfigBulletLine bulletCfg, int fireIndex, bool playAni = true)
    {

        // The base fire plays only after a gap longer than the alive time plus 0.5 s. With an
        // alive time of 0.3 and a last call at 10.0, a call at 10.5 is skipped (0 > 0.3 fails) and
        // a call at 10.9 plays (0.4 > 0.3).
        if (Time.timeSinceLevelLoad - m_timeSinceStartup - 0.5f > m_connAniTime)
        {
            base.PlayFire(bulletCfg, fireIndex, playAni);
        }
        // The timestamp updates on every call, so steady firing keeps the animation suppressed.
        m_timeSinceStartup = Time.timeSinceLevelLoad;
    }
}


public class WeaponModelUnitZarya : WeaponModelUnit
{
    private SEffect m_gunLoopFireEffect;

    public float m_connAfterTime = float.Parse(ConfigMisc.GetValue("zarya_weapon_line_alive_time"), System.Globalization.CultureInfo.InvariantCulture);
    private float m_timeSinceStartup;
    protected int m_timeoutIndex;

    private bool hasInit = false;
    protected override void HandleGunFireEffect(ConfigBulletLine a)
    {
        // Bullet configs without a GunFireEffect leave the effect untouched.
        if (a.GunFireEffect.Length <= 0)
            return;

        if (m_gunLoopFireEffect != null)
        {
            // The running effect is replayed only after _DeadTimeCut has cleared hasInit.
            if (!hasInit)
            {
                m_gunLoopFireEffect.Play();
            }
            hasInit = true;

            // The pending timeout is replaced, so the effect stops m_connAfterTime seconds after
            // the latest shot rather than the first.
            if (m_timeoutIndex != 0)
            {
                TimerManager.RemoveTimeOut(m_timeoutIndex);
            }
            m_timeoutIndex = TimerManager.SetTimeOut(m_connAfterTime, _DeadTimeCut, false);
            return;
        }
        // On the first shot the effect is created and attached to the first fire slot's cached
        // object, or to the cache entry for "" when no slot is configured.
        string en = SEffectManager.GetEffectName(a.GunFireEffect[0], weapon.hero.isEnemy);
        string slot = a.GunFireSlot.Length > 0 ? a.GunFireSlot[0] : "";

        m_gunLoopFireEffect = SEffectManager.singleton.GetEffect<SEffect>(en);
        var go = GetCacheGo(slot);
        m_gunLoopFireEffect.Init(go, Vector3.zero, Space.Self, GetFinalGOLayer());
        m_gunLoopFireEffect.Play();
        hasInit = true;

        m_timeoutIndex = TimerManager.SetTimeOut(m_connAfterTime, _DeadTimeCut, false);
    }

    private void _DeadTimeCut()
    {
        // Clearing the index and hasInit makes the next shot replay the effect and start a fresh
        // timeout.
        m_timeoutIndex = 0;
        hasInit = false;
        if (m_gunLoopFireEffect != null)
        {
            m_gunLoopFireEffect.Stop();
        }
    }

}
