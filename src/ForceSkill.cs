/*
 * Toggles a forcing flag for the hero's sniper weapon unit when a cast begins, and clears it when
 * outside events arrive. For the main hero, Init subscribes OnBreakForce to wall climbing, reload
 * and weapon switch, and adds filtered handlers for kills and game-state changes; Release removes
 * the same five listeners. On the main hero, CastSkill lets the base cast run only while weapon id
 * 1 is current and either forcing is already on or the sniper unit's check passes; for other
 * heroes it calls the base cast directly. In first-person view, OnBeginCast flips the flag and
 * calls the sniper's 졟 or 졶 to match.
 */
using System;
using UnityEngine;
using 졶;
class ForceSkill : SkillBase
{
    /// <summary>
    /// True from a begin-cast that turns it on until the next begin-cast or break event; exposed
    /// read-only through isForcing.
    /// </summary>
    private bool m_isForcing;
    /// <summary>
    /// Fetched on the first main-hero cast from unit 0 of the weapon current at that moment, then
    /// reused, because it is only assigned while null.
    /// </summary>
    private WeaponUnitSniper m_sniper;

    public bool isForcing
    {
        get { return m_isForcing; }
    }

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        if (m_hero.isHeroMain)
        {
            // Listeners are registered only for the main hero, and Release removes them under the
            // same check, so both sides must change together.
            GameDispatcher.AddEventListener("heromain_begin_climb_wall", OnBreakForce);
            GameDispatcher.AddEventListener("weapon_reload", OnBreakForce);
            GameDispatcher.AddEventListener("weapon_switch", OnBreakForce);
            GameDispatcher.AddEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled);
            GameDispatcher.AddEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
        }
    }

    private void OnGameStateChange(GameState arg)
    {
        if (arg == GameState.Begin)
        {
            // Only a change to GameState.Begin clears forcing; other states leave it as it is.
            OnBreakForce();
        }
    }

    public override void Release()
    {
        base.Release();

        if (m_hero.isHeroMain)
        {
            GameDispatcher.RemoveEventListener("heromain_begin_climb_wall", OnBreakForce);
            GameDispatcher.RemoveEventListener("weapon_reload", OnBreakForce);
            GameDispatcher.RemoveEventListener("weapon_switch", OnBreakForce);
            GameDispatcher.RemoveEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled);
            GameDispatcher.RemoveEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
        }
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        if (m_hero.isHeroMain)
        {
            if (m_sniper == null)
            {
                m_sniper = m_hero.weaponMgr.curWeapon.GetWeaponUnitByIndex(0) as WeaponUnitSniper;
            }

            // While forcing is already on, the sniper unit is not consulted, so a second cast can
            // always go through and turn forcing off.
            if (m_hero.weaponMgr.curWeapon.id == 1 && (m_isForcing || m_sniper.졒().졭()))
            {
                base.CastSkill(target, param);
            }
        }
        else
        {
            base.CastSkill(target, param);
        }
    }

    /// <summary>
    /// Overridden as a no-op; the only sound from this skill is the one OnBeginCast plays when
    /// forcing turns on.
    /// </summary>
    public override void PlaySoundFx()
    {
    }

    private void OnBreakForce()
    {
        m_isForcing = false;
        // The flag is cleared before BreakSkill, so it reads false no matter what BreakSkill does.
        BreakSkill();
    }

    private void OnPlayerKilled(HeroBase Killer, HeroBase Victim)
    {
        // Only the main hero's death breaks forcing; the killer is ignored.
        if (Victim.isHeroMain)
        {
            OnBreakForce();
        }
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();

        if (m_hero.isFV)
        {
            // Each begun cast in first-person view toggles the flag, so casts alternate on and
            // off; the flag flips even when m_sniper is null, and then no sniper call is made.
            m_isForcing = !m_isForcing;
            if (m_sniper != null)
            {
                if (m_isForcing)
                {
                    m_sniper.졟(false);
                    if (SkillInfo.SkillSoundFx != null && SkillInfo.SkillSoundFx.Length > 0)
                    {
                        // Random.Range with int bounds excludes the upper bound, so the index runs
                        // from 0 to Length-1.
                        m_hero.PlaySoundFx(SkillInfo.SkillSoundFx[UnityEngine.Random.Range(0, SkillInfo.SkillSoundFx.Length)], false, 2, 0, false);
                    }
                }
                else
                {
                    m_sniper.졶(false);
                }
            }
        }
    }
}
