/*
 * Puts its hero into shadow mode for the swing time. The main hero is pushed forward in the air
 * and blocked from moving, jumping and casting while the flash animation plays. The hero turns
 * translucent with banding for the main hero and allies, and hidden for enemies. A countdown UI
 * driven by m_starttime and m_endTime runs for the main hero and, when watching, for other heroes;
 * back swing and end clear the mode, and swing start and end release the locks.
 */
using UnityEngine;

public class ShadowAvatarSkill : SkillBase
{
    bool m_isShadowMode = false;
    public bool ModeVisible { get { return m_isShadowMode; } }
    float m_swingTime = 10f;
    SwordSkillUI m_skillUI = null;
    float m_starttime = 0f;
    float m_endTime = 0f;
    float m_movingForce = 10f;
    bool m_forbidAdded = false;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        // The main hero always shows the UI; in watch mode another hero creates it hidden and lets
        // SwitchView show it only in first person.
        if (m_hero.isHeroMain)
        {
            m_skillUI = new SwordSkillUI();
            m_skillUI.Init("UI/SkillUI/ShadowStepSkillUI");
            m_skillUI.Show(true);
        }
        else
        {
            if (global::졶.WorldManager.singleton.IsWatch())
            {
                m_skillUI = new SwordSkillUI();
                m_skillUI.Init("UI/SkillUI/ShadowStepSkillUI");
                SwitchView();
            }
        }
        // Replaces the 10-second default; the countdown and UI progress are based on this value.
        m_swingTime = info.SwingTime;
    }

    public override void Release()
    {
        base.Release();
        if (m_hero.isHeroMain)
        {
            EndSkill();
        }
        if (m_skillUI != null)
            m_skillUI.Release();
    }

    protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();
        UpdateModelEffect(false);
        if (m_skillUI != null)
            m_skillUI.ShowFirstStage(false);
    }
    protected override void OnEnded()
    {
        base.OnEnded();
        if (m_skillUI != null)
            m_skillUI.ShowFirstStage(false);
        // Model and animation clean-up runs only while the hero itself has not been released.
        if (!m_hero.released)
        {
            if (m_hero.isHeroMain)
            {
                PlayHeroAni(false);
                heroModelUnitCtrlMain.SetForceMoveOnAir(false);
            }
            heroModelUnit.aniCtrl.PlayAni("flash", false);
        }
        if (!m_hero.released)
            UpdateModelEffect(false);
    }

    public void UpdateModelEffect(bool enable)
    {
        m_isShadowMode = enable;
        m_hero.m_isVisible = !enable;
        SWeaponBase wpBase = m_hero.weaponMgr.curWeapon;
        // The main hero and allies get a model and weapon at alpha 0.3 with banding; enemies have
        // their model, buffs and weapon hidden instead.
        if (m_hero.isHeroMain || !m_hero.isEnemy)
        {
            HeroOther otherH = m_hero as HeroOther;
            // Banding on the third-person unit applies only when the hero is a HeroOther not
            // viewed in first person.
            if (otherH != null && !otherH.isFV)
            {
                if (enable)
                    otherH.modelUnitTV.ShowBanding(true, 3);
                else
                    otherH.modelUnitTV.ShowBanding(false, -1);
            }
            if (enable)
            {
                m_hero.modelUnit.SetMatAlpha(0.3f);
                wpBase.modelUnitMgr.ShowBanding(true, 3);
                wpBase.SetMatAlpha(0.3f);
            }
            else
            {
                m_hero.modelUnit.SetMatAlpha(1f);
                wpBase.modelUnitMgr.ShowBanding(false, -1);
                wpBase.SetMatAlpha(1f);
            }
        }
        else
        {
            m_hero.modelUnit.Visible = !enable;
            m_hero.SetAllBuffVisible(!enable);
            wpBase.modelUnitMgr.Visible(!enable);
        }
    }
    public override void Update()
    {
        base.Update();
        if (Time.realtimeSinceStartup < m_endTime)
        {
            if (m_skillUI != null)
            {
                // Progress falls from 1 to 0 alongside the remaining whole seconds rounded up:
                // with a swing time of 8 and 3 s elapsed, it shows 0.625 and 5.
                m_skillUI.SetFirstStageProgress(1 - (Time.realtimeSinceStartup - m_starttime) / m_swingTime, 
                    Mathf.CeilToInt(m_endTime - Time.realtimeSinceStartup));
            }
        }
        else if (m_skillUI != null)
            m_skillUI.SetFirstStageProgress(0f, 0);
    }
    public override void SwitchView()
    {
        if (m_skillUI != null)
            m_skillUI.Show(m_hero.isFV);
    }
    protected override void OnBeginCast()
    {
        base.OnBeginCast();
        if (m_hero.isHeroMain)
        {
            // With no move input the push uses Vector3.forward, otherwise the current move
            // direction, at strength m_movingForce.
            if (heroModelUnitCtrlMain.moveDir == Vector3.zero)
                heroModelUnitCtrlMain.SetForceMoveOnAir(true, m_movingForce, Vector3.forward, true);
            else
                heroModelUnitCtrlMain.SetForceMoveOnAir(true, m_movingForce, heroModelUnitCtrlMain.moveDir, true);

            PlayHeroAni(true);
            heroModelUnit.aniCtrl.PlayAni("flash", true);
            UpdateModelEffect(true);
            m_starttime = Time.realtimeSinceStartup;
            m_endTime = m_starttime + m_swingTime;
            if (m_skillUI != null)
            {
                // Update replaces these starting values from the next frame on.
                m_skillUI.SetFirstStageProgress(1f, 10);
                m_skillUI.ShowFirstStage(true);
            }
        }
    }
    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        // Remote casts play the flash and start the countdown without the movement push or the
        // locks.
        heroModelUnit.aniCtrl.PlayAni("flash", true);
        base.OPUseSkill(pos, target_ids);
        UpdateModelEffect(true);
        m_starttime = Time.realtimeSinceStartup;
        m_endTime = m_starttime + m_swingTime;
        if (m_skillUI != null)
        {
            m_skillUI.SetFirstStageProgress(1f, 10);
            m_skillUI.ShowFirstStage(true);
        }
    }
    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();
        if (m_hero.isHeroMain)
        {
            PlayHeroAni(false);
            heroModelUnitCtrlMain.SetForceMoveOnAir(false);
        }
        heroModelUnit.aniCtrl.PlayAni("flash", false);
    }

    /// <summary>
    /// Add and Del calls must stay paired; both swing and end paths call the release half, so only
    /// the first one after an Add takes effect.
    /// </summary>
    void PlayHeroAni(bool active)
    {
        if (active == m_forbidAdded)
            return;
        m_forbidAdded = active;
        if (active)
        {
            m_heroMain.AddForbidMove();
            m_heroMain.AddForbidJump();
            m_heroMain.AddForbidSkill();
        }
        else
        {
            m_heroMain.DelForbidMove();
            m_heroMain.DelForbidJump();
            m_heroMain.DelForbidSkill();
        }
    }
}
