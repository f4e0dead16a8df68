/*
 * Toggles the Ana rifle's aim sight for the local hero. Each accepted cast flips isOpenAimSight,
 * and ChangeState passes the new state to the rifle unit at weapon index 0. Climbing a wall,
 * reloading, the local hero's death, ClearState and the use of any skill other than Discord all
 * force the sight closed; every path except ClearState also breaks the skill.
 */
using UnityEngine;

class SnipeSkill : SkillBase
{
    private bool isOpenAimSight;

    private WeaponUnitAnaRifle mWeaponUnitSnipe;

    public bool AimSightOpened
    {
        get
        {
            return this.isOpenAimSight;
        }
    }

    // AimSightOpened under the name the rifle unit calls it by.
    internal bool 졶()
    {
        return AimSightOpened;
    }

    /// <summary>
    /// Cached on first use. If the unit is not a WeaponUnitAnaRifle the result is null, nothing is
    /// cached, and the lookup repeats on each access.
    /// </summary>
    private WeaponUnitAnaRifle curSnipe
    {
        get
        {
            if (this.mWeaponUnitSnipe == null)
            {
                this.mWeaponUnitSnipe = this.m_hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(0) as WeaponUnitAnaRifle;
            }
            return this.mWeaponUnitSnipe;
        }
    }

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        // Release checks the same condition, so the listeners added here are also removed there.
        if (m_hero.isHeroMain)
        {
            AddMessageEvent(true);
        }
    }

    public override void Release()
    {
        base.Release();
        if (m_hero.isHeroMain)
        {
            AddMessageEvent(false);
        }
    }

    private void AddMessageEvent(bool b)
    {
        GameDispatcher.AddOrRemoveEventListener("heromain_begin_climb_wall", OnHeroBeginClimbWall, b);
        // Reloading uses the climb handler, so a reload closes the sight and breaks the skill.
        GameDispatcher.AddOrRemoveEventListener("weapon_reload", OnHeroBeginClimbWall, b);
        GameDispatcher.AddOrRemoveEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled, b);
        GameDispatcher.AddOrRemoveEventListener<SkillBase>("skill_heromain_useskill", OnSkillOp, b);
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        // For the local hero the cast passes only to close an open scope or while the rifle's
        // scope is idle; other heroes always pass.
        if (!m_hero.isHeroMain || this.isOpenAimSight || curSnipe.졒().졭())
        {
            base.CastSkill(target, param);
        }
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();
        if (m_hero.isHeroMain)
        {
            // Only the local hero toggles the sight here; for other heroes the flag never changes
            // in this method.
            isOpenAimSight = !isOpenAimSight;
            ChangeState();
        }
    }

    private void OnHeroBeginClimbWall()
    {
        this.isOpenAimSight = false;
        this.ChangeState();
        BreakSkill();
    }

    public override void ClearState()
    {
        this.isOpenAimSight = false;
        this.ChangeState();
        base.ClearState();
    }

    private void OnPlayerKilled(HeroBase killer, HeroBase died)
    {
        // Only the local hero's death closes the sight.
        if (died.isHeroMain)
        {
            OnHeroBeginClimbWall();
        }
    }

    private void OnSkillOp(SkillBase skill)
    {
        // Discord can be used without closing the sight.
        if (this.AimSightOpened && skill != this && !(skill is DiscordSkill))
        {
            this.OnHeroBeginClimbWall();
            this.ChangeState();
        }
    }

    private void ChangeState()
    {
        // Does nothing when no rifle unit was found.
        if (curSnipe != null)
        {
            if (isOpenAimSight)
            {
                curSnipe.졟(false);
            }
            else
            {
                curSnipe.졶(false);
            }
        }
    }
}
