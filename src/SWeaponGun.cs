/*
 * Adds spread, recoil and camera feedback to the base weapon. Init creates the SWeaponSpread and
 * makes the first unit current. UnitFire runs the base steps, plays the model's fire, then
 * reapplies the current unit's spread, shake and tween. GetFireRay bends the crosshair ray by a
 * random spread, and an empty magazine triggers a delayed automatic reload.
 */
using System;
using UnityEngine;
public class SWeaponGun : SWeaponBase
{
    public override void Init(ConfigWeaponLine wl, HeroBase hero)
    {
        base.Init(wl, hero);
        m_spread = new SWeaponSpread();
        m_spread.Init(this);
        SetCurUnit(m_firstUnit);
    }

    public override void UnitFire(WeaponUnit unit, int fireID = -1)
    {
        base.UnitFire(unit, fireID);
        PlayFire(unit.GetBulletData(), fireID, unit.FirePositionCnt());
        if (hero.isFV && m_spread != null)
        {
            m_spread.SetSpreadCfg(curUnit.GetSpreadData());
            m_spread.SetCameraShake(curUnit.GetCameraShakeData());
            m_spread.SetCameraTween(curUnit.GetCameraTweenData());
        }
    }

    /// <summary>
    /// Only for the main hero with empty ammo. After the unit's cooldown, the reload runs only if
    /// the weapon is not released, the hero is alive and still holds it, and the unit is off
    /// cooldown.
    /// </summary>
    public override void TryReloadAfterFire(WeaponUnit unit)
    {
        if (isHeroMain && data.EmptyAmmo)
        {
            float time = unit.GetCDTime();
            TimerManager.SetTimeOut(time, () =>
            {
                if (released == false)
                {
                    if (hero.heroData.alive == true && isCurWeapon == true && !unit.OnCoolDown())
                    {
                        weaponMgr.ReloadAmmo();
                    }
                }
            }, false);
        }
    }

    public override void Update()
    {
        base.Update();
        if (hero.isFV && m_spread != null)
        {
            m_spread.Update();
        }
    }

    public override Ray GetFireRay(WeaponUnit unit)
    {
        return Fire(unit.GetSpreadData());
    }

    /// <summary>
    /// A fully zoomed sniper fires with zero spread. The random angle lies between
    /// StandSpreadMinFactor times curSpread and curSpread, scaled by the yaw factor. That tilt is
    /// spun a random 0 to 359 degrees about forward, and its vertical part is scaled by pitch over
    /// yaw. The zero branch skips that ratio, which would divide by zero when the yaw factor is 0.
    /// </summary>
    private Ray Fire(ConfigSpreadLine cfg)
    {
        Ray ray = GetCrossHairRay();
        if (cfg == null)
        {
            return ray;
        }
        // 射线带上扩散
        float curSpread = spread.ApplySpread();
        if (hero.isHeroMain && curUnit is WeaponUnitSniper && (curUnit as WeaponUnitSniper).gunScope.InZoomEnd)
        {
            curSpread = 0f;
        }
        float baseSpread = UnityEngine.Random.Range(curSpread * cfg.StandSpreadMinFactor, curSpread);
        float targetSpread = baseSpread * cfg.SpreadYawFactor;
        if (GlobalConfig.showSpreadDebugInfo)
        {
            Logger.Log("散射值：" + spread + " 最终散射值：" + targetSpread + "\n");
        }

        var axisAngle = Quaternion.AngleAxis(targetSpread, Vector3.up);
        Vector3 rotationdiff = axisAngle * Vector3.forward;
        rotationdiff = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.forward) * rotationdiff;
        if (targetSpread == 0)
        {
            rotationdiff.y = 0;
        }
        else
        {
            rotationdiff.y *= cfg.SpreadPitchFactor / cfg.SpreadYawFactor;
        }

        ray.direction = Quaternion.LookRotation(ray.direction) * rotationdiff;
        return ray;
    }

    protected Ray GetCrossHairRay()
    {
        return CameraManager.singleton.ray;
    }
}
