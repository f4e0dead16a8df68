/*
 * Applies server fight messages to a hero the local player does not control. Fire, hit, reload and
 * switch messages go to the current weapon or through the base manager, with no timers or status
 * flags of their own. The layer and x-ray colour setters reach only the weapon in hand.
 */
using UnityEngine;

public class SWeaponManagerHeroOther : SWeaponManager
{
    public override void Init(HeroBase hero, int heroCfgID)
    {
        base.Init(hero, heroCfgID);
    }

    public override void Release()
    {
        base.Release();
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void Update()
    {
        base.Update();
    }

    public void SetXRayColor(Color32 color)
    {
        if (null != m_curWeapon)
        {
            m_curWeapon.SetXRayColor(color);
        }
    }

    public void SetLayer(int layer)
    {
        if (null != m_curWeapon)
        {
            m_curWeapon.SetLayer(layer);
        }
    }

    public override void PreInitAllWeapon()
    {

    }

    public  void StopAni()
    {
        if (curWeapon != null)
        {
            curWeapon.StopWeaponAni();
        }
    }

    public void Die()
    {
        // Base StopReloadAmmo clears the hero's reload status as well as stopping the weapon's
        // reload.
        StopReloadAmmo();
        StopAni();
    }

    internal void OnFV_ATK(toc_fight_fire toc_fight_fire)
    {
        if (curWeapon != null)
        {
            curWeapon.OnServerFire(toc_fight_fire);
        }
    }

    internal void OnTV_ATK(toc_fight_atk toc_fight_atk)
    {
        if (curWeapon != null)
        {
            curWeapon.OnServerReceiveFire(toc_fight_atk);
        }
    }

    internal void OnReload(toc_fight_reload a)
    {
        // The reload sound is played here only while the hero is shown in first person.
        if (m_hero.isFV)
        {
            if (curWeapon != null && curWeapon.modelUnitMgr != null)
            {
                curWeapon.modelUnitMgr.PlayRelaodSound();
            }
        }

        ReloadAmmo();
    }

    /// <summary>
    /// This goes through the base switch, so it is ignored while the hero is dead or frozen, or
    /// when it already holds that weapon.
    /// </summary>
    internal void OnChangeWeapon(toc_fight_switch_weapon a) { SwitchWeapon(a.id); }

}
