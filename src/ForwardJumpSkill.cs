/*
 * A charged forward leap for the local main hero. Holding the skill key runs PrepareCastSkill,
 * which starts an aiming phase; Update then moves a landing indicator each frame by casting rays
 * along the jump arc. Releasing the key runs CastSkill, which goes ahead only if aiming was
 * started. MPUseSkill launches the jump, forces air movement and locks move, jump, fire and skill
 * input. Update then watches for ground contact, and OnGround schedules MPUseBullet to send an
 * attack and explode the bullet at the landing spot. Remote copies play animations and explode the
 * bullet from server attack messages. OnBreaked and OnEnded undo the lock.
 */
using UnityEngine;

public class ForwardJumpSkill : SkillBase
{
    /// <summary>
    /// Vertical launch speed. JudgeIndicator overwrites it from the camera pitch, and later casts
    /// keep the new value.
    /// </summary>
    private float jumpSpeed = 5.5f;

    /// <summary>
    /// Used as a horizontal speed: it is passed to SetForceMoveOnAir and multiplied by flight time
    /// in Update. JudgeIndicator overwrites it along with jumpSpeed.
    /// </summary>
    private float jumpDistance = 11f;

    /// <summary>
    /// Config line of the landing bullet, and the bullet_id sent in the attack message.
    /// </summary>
    private int bulletID = 1303;

    /// <summary>
    /// Length of the aim vector that JudgeIndicator splits into jumpDistance (cosine part) and
    /// jumpSpeed (sine part).
    /// </summary>
    private float alertHight = 20;

    /// <summary>
    /// Lower clamp, in degrees, for the camera pitch used by JudgeIndicator.
    /// </summary>
    private float alertRoDown = 25f;

    /// <summary>
    /// Upper clamp, in degrees, for the camera pitch used by JudgeIndicator.
    /// </summary>
    private float alertRoUp = 75f;

    private float cameraRoll = 1;

    /// <summary>
    /// Effect name used for the landing indicator, both when preloading and when it is created in
    /// Init.
    /// </summary>
    const string unableMove = "alert";

    ConfigBulletLine jumpBullet;

    SBulletManager bulletMgr;

    /// <summary>
    /// Set by PrepareCastSkill and cleared by CastSkill or CancelPrepareCastSkill. While it is set,
    /// Update moves the indicator, and only then does CastSkill go ahead.
    /// </summary>
    bool castStatus = false;

    /// <summary>
    /// Horizontal distance covered while rising and falling back to launch height, as set by
    /// CalHoldLine. Update uses it as the aim ray length.
    /// </summary>
    float holdHeight;

    /// <summary>
    /// Set by CalHoldLine to jumpSpeed squared over gravity. Update adds it to the hero's height
    /// when timing a fall to lower ground.
    /// </summary>
    float talarmY;

    float startCastTime;

    Ray ray;

    /// <summary>
    /// Normalised up-and-forward direction in hero-local space. Update adds it to the facing so the
    /// aim ray slants upward.
    /// </summary>
    Vector3 posTag;

    Vector3 endpos;

    SEffect holdInd;

    /// <summary>
    /// Gets the hit effect and the indicator effect, initialises each once and reclaims it straight
    /// away, so neither is kept.
    /// </summary>
    public override void PreLoadActionRes()
    {
        base.PreLoadActionRes();
        if (this.jumpBullet != null)
        {
            SEffectTimeout effectTimeout = SEffectManager.singleton.GetEffect<SEffectTimeout>(SEffectManager.GetEffectName(this.jumpBullet.HitEffect, base.m_hero.isEnemy));
            effectTimeout.Init(HeroHelper.GetChargeCenterPoint(base.m_hero), Vector3.zero, Space.Self, 0, -1f, "");
            SEffectManager.singleton.Reclaim(effectTimeout);
        }
        if (base.m_hero.isHeroMain)
        {
            SEffect effect = SEffectManager.singleton.GetEffect<SEffect>(SEffectManager.GetEffectName(ForwardJumpSkill.unableMove, base.m_hero.isEnemy));
            effect.Init(HeroHelper.GetBulletStartTransform(base.m_hero), Vector3.zero, Space.Self, 0);
            SEffectManager.singleton.Reclaim(effect);
        }
    }

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        // Reads the bullet config line once. MPUseBullet and OPUseBullet both fire from it.
        jumpBullet = SGlobalConfig.bullet.GetLine(this.bulletID);
        // Each skill instance owns its own bullet manager, and Release frees it.
        bulletMgr = new SBulletManager();
        this.bulletMgr.Init(m_hero);
        if (m_hero.isHeroMain)
        {
            holdInd = SEffectManager.singleton.GetEffect<SEffect>(SEffectManager.GetEffectName(ForwardJumpSkill.unableMove, base.m_hero.isEnemy));
            holdInd.Init(HeroHelper.GetBulletStartTransform(base.m_hero), Vector3.zero, Space.Self, 0);
            // The indicator is created stopped; PrepareCastSkill positions it and Update keeps
            // moving it.
            this.holdInd.Stop(false);
            CalHoldLine();
        }
    }

    /// <summary>
    /// t = jumpSpeed / gravity is the rise time. holdHeight = 2·t·jumpDistance and talarmY =
    /// t·jumpSpeed. For example, with gravity 10: t = 0.55, holdHeight = 12.1, talarmY = 3.025.
    /// </summary>
    private void CalHoldLine()
    {
        float group = this.jumpSpeed / this.heroModelUnitMain.gravity.GetGravity();
        holdHeight = 2f * group * this.jumpDistance;
        this.talarmY = group * this.jumpSpeed;
        this.posTag = new Vector3(0f, this.talarmY, this.holdHeight).normalized;
    }

    /// <summary>
    /// Only the main hero can prepare, and it needs the indicator that Init creates. Other heroes
    /// leave castStatus false, so CastSkill ignores them.
    /// </summary>
    public override void PrepareCastSkill()
    {
        if (m_hero != null)
        {
            if (this.holdInd != null)
            {
                if (m_hero.isHeroMain)
                {
                    castStatus = true;
                    // Marks the start time so Update can hold the indicator still for the first
                    // 0.5 s.
                    startCastTime = Time.timeSinceLevelLoad;
                    holdInd.SetPostion(HeroHelper.GetChargeCenterPoint(base.m_hero).position, Vector3.zero);
                    CalHoldLine();
                    JudgeIndicator();
                }
            }
        }
    }
    /// <summary>
    /// Clears castStatus so a later CastSkill does nothing, and hides the indicator.
    /// </summary>
    public override void CancelPrepareCastSkill()
    {
        if ((m_hero != null) && m_hero.isHeroMain)
        {
            castStatus = false;
            if (holdInd != null)
            {
                holdInd.Stop(false);
            }
        }
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        // A key release with no prepare, for example one blocked by the checks in
        // SLucioSkillManager.PrepareCastSkill, casts nothing.
        if (!this.castStatus)
        {
            return;
        }
        base.CastSkill(target, param);
        this.castStatus = false;
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        // Gravity is reset first so both the peak height and the values passed to Jump use the
        // base gravity.
        this.heroModelUnitMain.gravity.Reset();
        // Peak height v²/(2g). For example, v = 5.5 and g = 10 give 1.5125.
        float group = (this.jumpSpeed * this.jumpSpeed) / (this.heroModelUnitMain.gravity.GetGravity() * 2f);
        this.heroModelUnitCtrlMain.jumpCtrl.Jump(group, this.heroModelUnitMain.gravity.GetGravity(), this.heroModelUnitMain.gravity.GetGravity() * 2f);
        // The fly flag stays set until OnGround or OnBreaked clears it. While it is set, Update
        // checks for landing.
        base.heroModelUnit.status.fly = true;
        base.heroModelUnit.moveState = MoveActionState.Fly;
        // Pushes the hero forward at jumpDistance along its facing until forced air movement is
        // switched off.
        this.heroModelUnitCtrlMain.SetForceMoveOnAir(true, this.jumpDistance, base.m_hero.face, false);
        this.casting(true);
    }

    public override void Update()
    {
        base.Update();
        // Landing detection and aiming run only on the main hero; remote copies react to server
        // messages.
        if (!m_hero.isHeroMain) { return; }
        if (action.status == EActionStatus.Swinging)
        {
            // OnGround clears the fly flag, so it runs only once per jump.
            if (this.heroModelUnitMain.isGround && m_hero.status.fly)
            {
                this.OnGround();
            }
        } else if (this.castStatus)
        {
            // Waits 0.5 s after prepare before moving the indicator.
            if ((Time.timeSinceLevelLoad - this.startCastTime) < 0.5f)
            {
                return;
            }
            // The ray starts raised by the collider step offset and points along the facing plus
            // the local upward tilt, reaching at most holdHeight.
            this.ray.origin = base.m_hero.position + new Vector3(0f, this.heroModelUnitMain.ColliderStepOffset);
            this.ray.direction = base.m_hero.face + base.heroModelUnit.transform.TransformVector(this.posTag);
            RaycastHit hit;
            if (Physics.Raycast(this.ray, out hit, this.holdHeight, MapLayerMask.groundMask))
            {
                this.endpos = global::졶.SceneManager.GetGround(hit.point);
            }
            else
            {
                // No hit: the landing point is holdHeight straight ahead, dropped to the ground.
                this.endpos = base.m_hero.position + base.m_hero.face * this.holdHeight;
                this.endpos = global::졶.SceneManager.GetGround(this.endpos);
                // When the ground there is lower, the fall is longer. Total flight time ×
                // jumpDistance gives a longer reach. For example, with g = 10, v = 5.5, talarmY =
                // 3.025 and a 5 m drop: fall = √(8.025·2/10) ≈ 1.27 s, plus rise 0.55 s, × 11 ≈ 20
                // m.
                if (this.endpos.y < base.m_hero.position.y)
                {
                    float riseTime = this.jumpSpeed / this.heroModelUnitMain.gravity.GetGravity();
                    float fallTime = Mathf.Sqrt(((this.talarmY + base.m_hero.position.y) - this.endpos.y) * 2f / this.heroModelUnitMain.gravity.GetGravity());
                    float maxDistance = (riseTime + fallTime) * this.jumpDistance;
                    this.ray.origin = base.m_hero.position + new Vector3(0f, this.heroModelUnitMain.ColliderStepOffset);
                    this.ray.direction = base.m_hero.face;
                    // A horizontal ray over that reach catches walls before the far landing point.
                    if (Physics.Raycast(this.ray, out hit, maxDistance, MapLayerMask.groundMask))
                    {
                        this.endpos = global::졶.SceneManager.GetGround(hit.point);
                    }
                    else
                    {
                        this.endpos = base.m_hero.position + base.m_hero.face * maxDistance;
                        this.endpos = global::졶.SceneManager.GetGround(endpos);
                    }
                }
                else
                {
                    // The landing is as high or higher. This ray starts at the unraised position
                    // and replaces endpos only on a hit.
                    this.ray.origin = base.m_hero.position;
                    this.ray.direction = base.m_hero.face + base.heroModelUnit.transform.TransformVector(this.posTag);
                    if (Physics.Raycast(this.ray, out hit, this.holdHeight, MapLayerMask.groundMask))
                    {
                        this.endpos = global::졶.SceneManager.GetGround(hit.point);
                    }
                }
            }
            this.holdInd.SetPostion(this.endpos, base.m_hero.face);
        }
    }

    /// <summary>
    /// Unity gives localEulerAngles.x in 0–360, where looking up gives values near 360. So 360 − x
    /// is the upward pitch, and looking down yields 90 or more, which clamps to alertRoDown. For
    /// example, x = 320 gives 40°, so jumpDistance = 20·cos40 ≈ 15.3 and jumpSpeed = 20·sin40 ≈
    /// 12.9.
    /// </summary>
    private void JudgeIndicator()
    {
        if (base.heroModelUnitMain.sceneCameraTarget != null)
        {
            this.cameraRoll = 360f - base.heroModelUnitMain.sceneCameraTarget.localEulerAngles.x;
            if ((this.cameraRoll > this.alertRoUp) && (this.cameraRoll < 90.0))
            {
                this.cameraRoll = this.alertRoUp;
            }
            else if ((this.cameraRoll < this.alertRoDown) || (this.cameraRoll >= 90f))
            {
                this.cameraRoll = this.alertRoDown;
            }
            this.jumpDistance = this.alertHight * Mathf.Cos((this.cameraRoll * Mathf.PI) / 180f);
            this.jumpSpeed = this.alertHight * Mathf.Sin((this.cameraRoll * Mathf.PI) / 180f);
        }
    }

    protected override void OnBreaked()
    {
        base.OnBreaked();
        m_hero.status.fly = false;
        // Resetting the status to None stops the landing check in Update.
        action.status = EActionStatus.None;
        if (m_hero.isHeroMain)
        {
            casting(false);
            this.heroModelUnitCtrlMain.SetForceMoveOnAir(false, 0f, default(Vector3), false);
        }
    }

    protected void OnGround()
    {
        m_hero.status.fly = false;
        base.heroModelUnit.moveState = MoveActionState.None;
        this.heroModelUnitCtrlMain.SetForceMoveOnAir(false, 0f, default(Vector3), false);
        // DelayTime is in milliseconds; multiplying by 0.001 converts it to seconds for the timer.
        TimerManager.SetTimeOut(this.jumpBullet.DelayTime * 0.001f, () => { this.MPUseBullet(); });
    }

    protected void MPUseBullet()
    {
        // The timer fires later, so the skill or hero may have been released, or the hero may have
        // died, in the meantime.
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }
        // Leaving Swinging stops Update from checking for landing again.
        action.status = EActionStatus.BackSwinging;
        Vector3 endpos = m_hero.position;
        // With no fire slot configured, endpos stays at the hero's position and is dropped to the
        // ground. If the slot lookup fails, the hero's position is used without grounding.
        if (this.jumpBullet.GunFireSlot.Length == 0 || m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlotPosition(this.jumpBullet.GunFireSlot[0], out endpos))
        {
            endpos = global::졶.SceneManager.GetGround(endpos);
        }
        else
        {
            endpos = m_hero.position;
        }
        // The same missile index goes into the attack message sent to the server.
        int index = SBulletBase.GetMissleIndex();
        Vector3 targetPos = endpos;
        // Only the main hero sends the attack; every copy that gets here explodes the bullet
        // locally.
        if (m_hero.isHeroMain)
        {
            tos_fight_atk Send = new tos_fight_atk()
            {
                firePose = this.Skillid,
                fireDir = targetPos,
                index = index,
                bullet_id = this.bulletID,
                action = 0,
                time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,
                type = 1
            };
            NetClient.Send(Send);
        }
        {
            SBulletBase bullet = this.bulletMgr.GetBullet(this.jumpBullet);
            bullet.SkillExplode(targetPos, Vector3.zero);
            if (this.heroModelUnitCtrlMain.dragCtrl.IsDrag)
            {
                // While the hero is being dragged, gravity is set to zero after the explosion.
                base.heroModelUnitMain.gravity.SetGravity(0f);
            }
        }
    }

    /// <summary>
    /// Runs on remote copies: plays the jump-start animation before the base handling.
    /// </summary>
    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.heroModelUnit.aniCtrl.PlayAni("jumpStart", -1, 0f);
        base.OPUseSkill(pos, target_ids);
    }

    /// <summary>
    /// Runs on remote copies when an attack message arrives: plays the landing animation and
    /// explodes the bullet at the given point.
    /// </summary>
    protected void OPUseBullet(Vector3 curPos)
    {
        base.heroModelUnit.aniCtrl.PlayAni("jumpHuanchong", -1, 0f);
        SBulletBase.GetMissleIndex();
        Vector3 tagPos = curPos;
        SBulletBase bullet = this.bulletMgr.GetBullet(this.jumpBullet);
        bullet.SkillExplode(tagPos, Vector3.zero);
    }

    internal override void OnFightMultiAtk(toc_fight_multi_atk a)
    {
        // Only the first entry's fromPos is used; an empty list does nothing.
        if (a.list.Length > 0)
            this.OPUseBullet(a.list[0].fromPos);
    }

    internal override void OnFightAtk(toc_fight_atk a)
    {
        base.OnFightAtk(a);
        this.OPUseBullet(a.fireDir);
    }

    protected override void OnEnded()
    {
        base.OnEnded();
        if (m_hero.isHeroMain)
        {
            casting(false);
            this.heroModelUnitCtrlMain.SetForceMoveOnAir(false, 0f, default(Vector3), false);
        }
    }

    /// <summary>
    /// Called with true in MPUseSkill and with false in OnBreaked and OnEnded, so the add and
    /// remove calls come in pairs.
    /// </summary>
    private void casting(bool b)
    {
        if (b)
        {
            m_heroMain.AddForbidMove();
            m_heroMain.AddForbidJump();
            m_heroMain.AddForbidFire();
            m_heroMain.AddForbidSkill();
        }
        else
        {
            m_heroMain.DelForbidMove();
            m_heroMain.DelForbidJump();
            m_heroMain.DelForbidFire();
            m_heroMain.DelForbidSkill();
        }
    }

    public override void Release()
    {
        base.Release();
        SEffectManager.singleton.Reclaim(holdInd);
        this.bulletMgr.Release();
    }
}
