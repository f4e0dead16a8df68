/// <summary>
/// Swaps the hero between weapon ids 1 and 2. In Init, the main hero's skill icon is dispatched
/// plain when there is no weapon manager, no current weapon, or weapon 1 is current, and with a
/// "_2" suffix otherwise. When a cast begins in first-person view, weapon 1 switches to 2 and any
/// other weapon switches to 1. The main hero uses SwitchWeapon(id, true), other heroes use
/// SwitchWeaponForce, and the sound differs by direction. Switching to 2 also clears m_speedModify
/// on the main hero.
/// </summary>
class SwitchWeaponSkill : SkillBase
{
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        if (m_hero.isHeroMain)
        {
            if (hero.weaponMgr == null || hero.weaponMgr.curWeapon == null || hero.weaponMgr.curWeapon.id == 1)
            {
                GameDispatcher.Dispatch("ui_update_skill_icon", Skillid, SkillIcon);
            }
            else
            {
                GameDispatcher.Dispatch("ui_update_skill_icon", Skillid, SkillIcon + "_2");
            }
        }
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();

        if (m_hero.isFV)
        {
            if (m_hero.weaponMgr.curWeapon.id == 1)
            {
                if (m_hero.isHeroMain)
                {
                    m_heroMain.weaponMgr.SwitchWeapon(2, true);
                    m_heroMain.m_speedModify = false;
                }
                else
                {
                    m_hero.weaponMgr.SwitchWeaponForce(2);
                }
                PlaySkillSound("hero/widow/widow_juji_shouqiang");
            }
            else
            {
                if (m_hero.isHeroMain)
                {
                    m_heroMain.weaponMgr.SwitchWeapon(1, true);
                }
                else
                {
                    m_hero.weaponMgr.SwitchWeaponForce(1);
                }
                PlaySkillSound("hero/widow/widow_shouqiang_juji");
            }
        }
    }
}
