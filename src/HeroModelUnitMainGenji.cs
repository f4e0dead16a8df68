/*
 * The local Genji model unit creates its third-view model after the base setup. On landing, it
 * defers to that model in third view; otherwise it picks the sword or non-sword landing trigger
 * from the current weapon.
 */
using UnityEngine;

class HeroModelUnitMainGenji : HeroModelUnitMain
{

    protected override void InitMgr(HeroModelUnitInitParam a)
    {

        base.InitMgr(a);
        CreateTVModel();
    }

    public override void JumpFinished()
    {
        if (InThirdViewMode())
        {
            m_tvModel.JumpFinished();
            return;
        }
        if (hero.weaponMgr.curWeapon != null && hero.weaponMgr.curWeapon.id == (int)EWeaponID.Sword)
        {
            aniCtrl.SetTrigger("jumpHuanchong");
        }
        else
        {
            aniCtrl.SetTrigger("jumpHuanchong2");
        }
    }
}
