/*
 * Third-person model unit for another player's hero that picks stance-specific clips for turning,
 * jumping and being hit. Each override queries the hero's own model unit aniCtrl for "pistol" and
 * "aim" and builds the clip name from that. While the hero stands still, UpdateHorizAngle tracks
 * how far the body yaw has drifted from m_lastHorizAngle. Behit limits how often hit clips play
 * using HitPlayTime, then spawns a world-space hit effect and sets its scale in the effect's
 * callback.
 */
using DG.Tweening;
using UnityEngine;

public class HeroModelUnitOtherWidowMakerTV : HeroModelUnitOtherTV
{
    protected override void UpdateHorizAngle()
    {
        // While moving, the turn logic is skipped, so m_lastHorizAngle keeps its old value until a
        // turn clip or Jump rebases it.
        if (m_lastIsMove)
        {
            return;
        }
        // The difference is wrapped into -180..180; e.g. current 10 and last 350 give -340, plus
        // 360 = 20, a small right turn rather than a large left one.
        float angleDelta = base.transform.eulerAngles.y - m_lastHorizAngle;
        if (angleDelta > 180f)
        {
            angleDelta -= 360f;
        }
        else if (angleDelta < -180f)
        {
            angleDelta += 360f;
        }

        // isPistol and isAim give the stance; clip names take no suffix for pistol,
        // "3" for aim, "2" otherwise.
        bool isPistol = false;
        bool isAim = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isPistol = m_hero.modelUnit.aniCtrl.졟("pistol");
            isAim = m_hero.modelUnit.aniCtrl.졟("aim");
        }

        // A drift of 90 degrees or more fires a full turn clip and rebases m_lastHorizAngle to the
        // current yaw, so the next delta starts from zero.
        if (angleDelta >= 90f)
        {
            aniCtrl.졶("turnRight" + (isPistol ? null : (isAim ? "3" : "2")));
            m_lastHorizAngle = base.transform.eulerAngles.y;
            aniCtrl.졶("horizAngle", 0.5f);
            return;
        }

        if (angleDelta <= -90f)
        {
            aniCtrl.졶("turnLeft" + (isPistol ? null : (isAim ? "3" : "2")));
            m_lastHorizAngle = base.transform.eulerAngles.y;
            aniCtrl.졶("horizAngle", 0.5f);
            return;
        }
        // Below 90 degrees the blend maps linearly: delta -90 gives 1, 0 gives 0.5 and 90 gives 0;
        // e.g. 45 gives 0.5 - 0.25 = 0.25.
        aniCtrl.졶("horizAngle", 0.5f - angleDelta / 90f * 0.5f);
    }

    public override void Jump()
    {
        status.jump = true;
        bool isPistol = false;
        bool isAim = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isPistol = m_hero.modelUnit.aniCtrl.졟("pistol");
            isAim = m_hero.modelUnit.aniCtrl.졟("aim");
        }

        // A jump that arrives while moveState is DoubleJump uses the fixed "dart_jump2" clip with
        // no stance suffix and sets doubleJump.
        if (moveState == MoveActionState.DoubleJump)
        {
            status.doubleJump = true;
            aniCtrl.졶("dart_jump2");
        }
        else
        {
            aniCtrl.졶("jumpStart" + (isPistol ? null : (isAim ? "3" : "2")));
        }
        heroCtrl.Jump();
        m_lastIsJump = true;
        // The blend is re-centred and the yaw reference rebased, so yaw gathered before the jump
        // cannot trigger a turn clip afterwards.
        aniCtrl.졶("horizAngle", 0.5f);
        m_lastHorizAngle = base.transform.eulerAngles.y;
    }

    public override void JumpFinished()
    {
        bool isPistol = false;
        bool isAim = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isPistol = m_hero.modelUnit.aniCtrl.졟("pistol");
            isAim = m_hero.modelUnit.aniCtrl.졟("aim");
        }

        // The landing clip plays only if Jump set status.jump; the flags below are cleared either
        // way.
        if (status.jump)
        {
            aniCtrl.졶("jumpHuanchong" + (isPistol ? null : (isAim ? "3" : "2")));
        }

        if (hero.heroCfg.HasWing)
        {
            aniCtrl.졶("fly", false);
        }

        status.jump = false;
        status.doubleJump = false;
        moveState = MoveActionState.None;
        m_lastIsJump = false;
    }

    public override void JumpAtTopPoint()
    {
        bool isPistol = false;
        bool isAim = false;
        if (m_hero != null && m_hero.modelUnit != null)
        {
            isPistol = m_hero.modelUnit.aniCtrl.졟("pistol");
            isAim = m_hero.modelUnit.aniCtrl.졟("aim");
        }

        // Winged heroes skip the top-of-jump clip.
        if (!m_hero.heroCfg.HasWing)
        {
            aniCtrl.졶("jumpEnd" + (isPistol ? null : (isAim ? "3" : "2")));
        }
    }
    public override void Behit(HeroBeHitParam param)
    {
        
        if (gameObject != null)
        {
            bool isPistol = false;
            bool isAim = false;
            if (m_hero != null && m_hero.modelUnit != null)
            {
                isPistol = m_hero.modelUnit.aniCtrl.졟("pistol");
                isAim = m_hero.modelUnit.aniCtrl.졟("aim");
            }

            // Hit clips are limited by real time: a new one plays only when more than HitPlayTime
            // seconds have passed since the last, e.g. with 0.5, hits 0.3 s apart show one clip.
            if (Time.realtimeSinceStartup - m_LastHitTime > m_hero.heroCfg.HitPlayTime)
            {
                ConfigBulletLine line = ConfigManager.GetConfig<ConfigBullet>().GetLine(param.bulletId);
                // A BeHitAction set for the bullet in the bullet config replaces the default
                // stance-based "behit" clip.
                if (line != null && !ExtendFuncHelper.IsNullOrEmpty(line.BeHitAction))
                {
                    aniCtrl.졶(line.BeHitAction);
                }
                else
                {
                    aniCtrl.졶("behit" + (isPistol ? null : (isAim ? "3" : "2")));
                }
                m_LastHitTime = Time.realtimeSinceStartup;
            }

            // No hit effect is spawned when the attacker is the main hero or the bullet id equals
            // that WeaponUnitGunZarya constant; the clip handling above has already run.
            if (param.attacker.isHeroMain || param.bulletId == WeaponUnitGunZarya.졠좄)
            {
                return;
            }
            
            Vector3 hitPos = param.hitPos;
            string playerHitEffect = SEffectManager.GetPlayerHitEffect(param.bulletId, param.졵졶.bodyPart, true);
            // A missing effect name is only logged; GetEffect is still called with it, and a null
            // result skips the effect.
            if (ExtendFuncHelper.IsNullOrEmpty(playerHitEffect))
            {
                Logger.Error(string.Format("子弹击中特效配置没配，bullet:{0} bodyPart:{1}", param.bulletId, param.졵졶.bodyPart));
            }

            SEffectTimeAndScale hitEffect = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(playerHitEffect);

            if (hitEffect != null)
            {
                ConfigMaterialLine materialLine = ConfigManager.GetConfig<ConfigMaterial>().GetLine(param.졵졶.bodyPart);
                hitEffect.Init(null, hitPos, Space.World, SGameSetting.LAYER_VALUE_DEFAULT);
                hitEffect.Play();
                // Scale is applied in the callback from the main hero's centre distance at that
                // moment; a missing material line, or a HitEffectRange of exactly 0 or 1, leaves
                // the scale untouched.
                hitEffect.SetCallBack((obj) =>
                {
                    if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && materialLine != null &&
                        0f != materialLine.HitEffectRange && 1f != materialLine.HitEffectRange)
                    {
                        hitEffect.transform.localScale = SEffectManager.getHitScale(Vector3.Distance(HeroMain.singleton.centerPos, hitEffect.transform.position), materialLine.HitEffectMin, materialLine.HitEffectMax, materialLine.HitEffectRange);
                    }
                });
            }
        }
    }
}
