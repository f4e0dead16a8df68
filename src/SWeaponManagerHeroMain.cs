/*
 * Drives weapon switching and reloading for the locally controlled hero. Each Update polls the
 * weapon and reload keys. A successful switch or reload sets a hero status flag, tells the server,
 * and starts a TimerManager timeout whose callback clears the flag after the weapon's switchTime
 * or reloadTime. The two timer ids are kept so that a new switch, a stop or Release can cancel a
 * pending callback; a value above zero means one is pending.
 */
using UnityEngine;

public class SWeaponManagerHeroMain : SWeaponManager
{
    public override void Init(HeroBase hero,int heroCfgID)
    {
        base.Init(hero, heroCfgID);
    }

    public override void Release()
    {
        // Base Release runs first, so released is already true when the pending timers are
        // cancelled and both ids are reset to 0.
        base.Release();
        if (m_intReloadSwitchID > 0)
        {
            TimerManager.RemoveTimeOut(m_intReloadSwitchID);
        }
        if (m_intReloadTimeOutID > 0)
        {
            TimerManager.RemoveTimeOut(m_intReloadTimeOutID);
        }
        m_intReloadSwitchID = 0;
        m_intReloadTimeOutID = 0;
    }

    public override void Reset()
    {
        base.Reset();
    }
 
    public override void Update()
    {
        base.Update();

        //切换武器
        UpdateChangeWeapon();
    }

    public override void PreInitAllWeapon()
    {
    }

    //武器对象切换（新的武器创建好了）
    protected override bool SwitchWeapon(int id)
    {
        //处于右键施法不允许切换
        if (hero.ForbidSwitch)
        {
            return false;
        }
       
        //武器没加载 不切换
        if (hero.modelUnit == null)
        {
            return false;
        }

        //切换武器中
        if (hero.status.switchWeapon == true)
        {
            // Only one switch may be in progress. The flag set below stays on until
            // SwitchWeaponCompleted runs.
            return false;
        }

        //武器对象之间切换
        if (!base.SwitchWeapon(id))
        {
            return false;
        }

        //切换中
        hero.status.switchWeapon = true;

        // A leftover switch timer is cancelled, so only the newest switch's callback clears the
        // flag.
        if (m_intReloadSwitchID > 0)
        {
            TimerManager.RemoveTimeOut(m_intReloadSwitchID);
        }

        // The flag stays on for the new weapon's switchTime as measured by TimerManager, and
        // weapon keys pressed in that window are refused.
        m_intReloadSwitchID = TimerManager.SetTimeOut(curWeapon.switchTime, SwitchWeaponCompleted, false);
        

        // A pending reload timer means a reload is running. Switching stops it, so
        // ReloadAmmoComplete is not called for that reload.
        if (m_intReloadTimeOutID > 0)
        {
            StopReloadAmmo();
        }
        
        //切换武器
        GameDispatcher.Dispatch<int>("weapon_switch", id);
        // The ammo event reports the new weapon's count, so anything listening follows the switch.
        GameDispatcher.Dispatch<int>("weapon_ammo_change", curWeapon.data.ammo);

        return true;
    }
    //发送切换武器的协议
    public bool SwitchWeapon(int id, bool sendMsg)
    {
        // The server is told only after the local switch succeeded, and only when sendMsg is true.
        bool result = SwitchWeapon(id);
        if (result)
        {
            if (sendMsg)
            {
                //发送切换武器协议
                NetClient.Send(new tos_fight_switch_weapon { id = id });
            }
        }
        return result;
    }

    //武器切换完成
    public void SwitchWeaponCompleted()
    {
        // The id is cleared because the timer has fired. If the manager was released or the hero
        // is dead, the switching flag is left as it was.
        m_intReloadSwitchID = 0;
        if (released || hero.heroData.alive == false)
        {
            return;
        }
        hero.status.switchWeapon = false;
    }

    //换子弹
    public override bool ReloadAmmo()
    {
        Logger.Log("ReloadAmmo ---------------------- hero.status.reloadWeapon = {0}", hero.status.reloadWeapon);

        // A reload already running is not restarted. Pressing the key again does nothing until
        // ReloadAmmoComplete or StopReloadAmmo clears the flag.
        if (hero.status.reloadWeapon == true)
        {
            return false;
        }

        if (!base.ReloadAmmo())
        {
            return false;
        }

        // The flag is set only after the weapon accepted the reload. The server message, sound,
        // event and countdown follow in that order.
        hero.status.reloadWeapon = true;

        NetClient.Send(new tos_fight_reload { });
        
        if (m_curWeapon != null && m_curWeapon.modelUnitMgr != null)
        {
            m_curWeapon.modelUnitMgr.PlayRelaodSound();
        }

        GameDispatcher.Dispatch("weapon_reload");

        //换子弹倒计时
        m_intReloadTimeOutID = TimerManager.SetTimeOut(curWeapon.reloadTime, ReloadAmmoComplete, false);
        return true;
    }

    //换子弹的倒计时完成
    protected void ReloadAmmoComplete()
    {
        // The id is zeroed so StopReloadAmmo and SwitchWeapon see no reload pending. The weapon is
        // told whether the hero is still alive.
        m_intReloadTimeOutID = 0;
        if (released)
        {
            return;
        }
        hero.status.reloadWeapon = false;
        curWeapon.ReloadAmmoComplete(hero.heroData.alive);
    }

    //立刻终止换子弹的cd
    public override void StopReloadAmmo()
    {
        // Base clears status.reloadWeapon and stops the weapon's own reload. The countdown is then
        // removed and its id zeroed, so ReloadAmmoComplete does not fire afterwards.
        base.StopReloadAmmo();
        TimerManager.RemoveTimeOut(m_intReloadTimeOutID);
        m_intReloadTimeOutID = 0;
    }

    //当主人在死亡的时候：停止换子弹动作
    public void Die()
    {
        StopReloadAmmo();
        StopAni();
    }

    //停止特效和动作播放
    public void StopAni() 
    {
        if (curWeapon != null)
        {
            curWeapon.StopWeaponAni();
        }                
    }

    //换切武器
    protected void UpdateChangeWeapon()
    {
        // Keys are tested in order and the first one pressed ends the check. The reload key is
        // therefore read only in frames where no weapon key went down.
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Weapon1))
        {
            SwitchWeapon(1, true);
            return;
        }

        if (InputController.GetKeyDown(SGameSetting.KeyCode_Weapon2))
        {
            SwitchWeapon(2, true);
            return;
        }

        if (InputController.GetKeyDown(SGameSetting.KeyCode_Weapon3))
        {
            SwitchWeapon(3, true);
            return;
        }

        //换弹药
        if (InputController.GetKeyDown(SGameSetting.KeyCode_Reload))
        {
            ReloadAmmo();
        }
    }

    protected HeroMain hero
    {
        // Hides the base hero property. It returns null if the hero is not a HeroMain.
        get { return m_hero as HeroMain; }
    }

    //tween计时
    private int m_intReloadSwitchID = -1;
    //武器换弹夹时间
    private int m_intReloadTimeOutID = -1;
}
