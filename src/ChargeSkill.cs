/*
 * Runs a leaping charge that ends in a ground explosion. During the local hero's prepare phase,
 * Update raycasts to predict the landing point and moves an alert effect there. CastSkill fires
 * only while preparing; if the barrier shield is open it first forces the shield closed and
 * retries through a callback. MPUseSkill launches the hero into a forced air move with move, jump,
 * fire and skill forbidden. When Update sees the hero land during Swinging, OnGround schedules
 * MPUseBullet, which reports the point to the server and explodes a bullet there. Other heroes
 * replay the explosion through OnFightAtk and OnFightMultiAtk.
 */
using UnityEngine;


/// <summary>
/// 黎明技能
/// </summary>
public class ChargeSkill : SkillBase
{
    const string ANI_ALERT = "alert";

    /// <summary>
    /// Launch value passed negated to SetSpeed and used in the flight-time maths; m_slope is the
    /// forced horizontal air speed.
    /// </summary>
    private float m_height      = 5.5f;
    const float m_slope =11f;
    /// <summary>
    /// Used to look up the bullet line config and sent in the attack message.
    /// </summary>
    private int m_bulletID = 802;

    private ConfigBulletLine m_bulletLineCfg;
    private SBulletManager m_bulletMgr;

    /// <summary>
    /// Set by PrepareCastSkill and required by CastSkill. It is cleared only after a cast that goes
    /// through, or on cancel.
    /// </summary>
    private bool m_isPreparing;
    private float m_prepareTime;
    private float m_speed;
    private float m_upSpeed;
    private Vector3 m_direction;
    private SEffect m_effect;
    private Ray m_ray;
    private Vector3 m_forewardPoint;
    private Vector3 m_groundPoint;
    public override void PreLoadActionRes()
    {
        base.PreLoadActionRes();

        // Each effect is created and reclaimed at once so its resources are loaded before first
        // use.
        if (m_bulletLineCfg != null)
        {
            SEffectTimeout hitEffect = SEffectManager.singleton.GetEffect<SEffectTimeout>(SEffectManager.GetEffectName(m_bulletLineCfg.HitEffect, m_hero.isEnemy));
            hitEffect.Init(HeroHelper.GetChargeCenterPoint(m_hero), Vector3.zero, Space.World, 0);
            SEffectManager.singleton.Reclaim(hitEffect);
        }

        if (m_hero.isHeroMain)
        {
            SEffect SE = SEffectManager.singleton.GetEffect<SEffect>(SEffectManager.GetEffectName(ANI_ALERT, m_hero.isEnemy));
            SE.Init(HeroHelper.GetBulletStartTransform(m_hero), Vector3.zero, Space.World, 0);
            SEffectManager.singleton.Reclaim(SE);
        }
    }

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_bulletLineCfg = SGlobalConfig.bullet.GetLine(m_bulletID);
        m_bulletMgr = new SBulletManager();
        m_bulletMgr.Init(m_hero);

        if (m_hero.isHeroMain)
        {
            m_effect = SEffectManager.singleton.GetEffect<SEffect>(SEffectManager.GetEffectName(ANI_ALERT, m_hero.isEnemy));
            m_effect.Init(HeroHelper.GetBulletStartTransform(m_hero), Vector3.zero, Space.World, 0);
            m_effect.Stop();

            // Example with gravity 11: time 0.5, m_speed = 2*0.5*11 = 11, m_upSpeed = 0.5*5.5 =
            // 2.75, and the direction is (0, 2.75, 11) normalized. It is used for the aiming ray.
            float time = m_height / heroModelUnitMain.gravity.GetGravity();
            m_speed = 2 * time * m_slope;
            m_upSpeed = (time * m_height);
            m_direction = new Vector3(0, m_upSpeed, m_speed).normalized;
        }
    }

    public override void PrepareCastSkill()
    {
        // Preparing applies only to the main hero with the alert effect created in Init.
        if (m_hero != null && m_effect != null && m_hero.isHeroMain)
        {
            m_isPreparing = true;
            m_prepareTime = Time.timeSinceLevelLoad;
            m_effect.Play();
            m_effect.SetPostion(HeroHelper.GetChargeCenterPoint(m_hero).position, Vector3.zero);
        }
    }

    public override void CancelPrepareCastSkill()
    {
        if (m_hero != null && m_hero.isHeroMain)
        {
            m_isPreparing = false;
            if (m_effect != null)
            {
                m_effect.Stop();
            }
        }
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        if (!m_isPreparing)
        {
            return;
        }

        BarrierFiledSkill barrierSkill = m_heroMain.skillMgr.GetSkill<BarrierFiledSkill>();
        // The retry callback re-enters CastSkill after the shield closes; m_isPreparing is still
        // true, so it passes. BreakCast blocks shield toggles for 1 s.
        if (barrierSkill != null && barrierSkill.isBarrierFiledOpen)
        {
            System.Action cb = (()=> { CastSkill(target, param); });
            barrierSkill.CastSkillForce(cb);
            //强制关闭过程中的技能
            barrierSkill.BreakCast(1.0f);
            return;
        }

        base.CastSkill(target, param);

        m_isPreparing = false;
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        // Resets gravity, sets the launch vertical speed, marks the hero flying and forces air
        // movement along its facing at m_slope.
        heroModelUnitMain.gravity.Reset();
        heroModelUnitCtrlMain.SetSpeed(-m_height);
        heroModelUnit.status.fly = true;
        heroModelUnit.moveState = MoveActionState.Fly;
        heroModelUnitCtrlMain.SetForceMoveOnAir(true, m_slope, m_hero.face);

        ChargeControl(true);

        heroModelUnitMain.aniCtrl.PlayAniState("charge", true);
    }
    public override void Update()
    {
        base.Update();
        if (!m_hero.isHeroMain)
        {
            return;
        }
        //是否在地面，是则发子弹
        if (action.status == EActionStatus.Swinging)
        {
            // Landing is handled once, because OnGround clears the fly flag.
            if ((heroModelUnitMain.isGround) && m_hero.status.fly)
            {
                OnGround();
            }
        }
        else if (m_isPreparing)
        {
            // For the first 0.5 s after prepare, the effect stays where PrepareCastSkill placed
            // it.
            if (Time.timeSinceLevelLoad - m_prepareTime < 0.5f)
            {
                return;
            }
            // First ray follows the launch direction (facing plus the model-space launch vector)
            // for m_speed units from step height.
            m_ray.origin = m_hero.position + new Vector3(0, heroModelUnitMain.ColliderStepOffset);
            m_ray.direction = m_hero.face + heroModelUnit.transform.TransformVector(m_direction);
            RaycastHit hit;
            if (Physics.Raycast(m_ray, out hit, m_speed, MapLayerMask.groundMask))
            {
                m_forewardPoint = global::졶.SceneManager.GetGround(hit.point);
            }
            else
            {
                //向前发射
                m_forewardPoint = m_hero.position + m_hero.face * m_speed;
                m_forewardPoint = global::졶.SceneManager.GetGround(m_forewardPoint);
                // The ground ahead is lower, so the flight is longer. Example with gravity 11 and
                // a 2.75 drop: hitTime 0.5, flowTime sqrt(2*(2.75+2.75)/11) = 1, displacement
                // 1.5*11 = 16.5.
                if (m_forewardPoint.y < m_hero.position.y)
                {
                    //前方没有障碍，计算落点时间
                    float hitTime = m_height / heroModelUnitMain.gravity.GetGravity();
                    float flowTime = Mathf.Sqrt(((m_upSpeed + m_hero.position.y - m_forewardPoint.y) * 2) / heroModelUnitMain.gravity.GetGravity());
                    float displacement = (hitTime + flowTime) * m_slope;
                    m_ray.origin = m_hero.position + new Vector3(0, heroModelUnitMain.ColliderStepOffset);
                    m_ray.direction = m_hero.face;
                    if (Physics.Raycast(m_ray, out hit, displacement, MapLayerMask.groundMask))
                    {
                        m_forewardPoint = global::졶.SceneManager.GetGround(hit.point);
                    }
                    else
                    {
                        m_forewardPoint = m_hero.position + m_hero.face * displacement;
                        m_forewardPoint = global::졶.SceneManager.GetGround(m_forewardPoint);
                    }
                }
                else
                {
                    // Ground is not lower: a ray from the feet without step offset. If it misses,
                    // the forward ground point stays.
                    m_ray.origin = m_hero.position;
                    m_ray.direction = m_hero.face + heroModelUnit.transform.TransformVector(m_direction);
                    if (Physics.Raycast(m_ray, out hit, m_speed, MapLayerMask.groundMask))
                    {
                        m_forewardPoint = global::졶.SceneManager.GetGround(hit.point);
                    }
                }
            }
            m_effect.SetPostion(m_forewardPoint, m_hero.face);
        }
    }

    protected override void OnBreaked()
    {
        base.OnBreaked();

        // Setting action to None also makes a pending MPUseBullet return without firing.
        m_hero.status.fly = false;
        action.status = EActionStatus.None;
        if (m_hero.isHeroMain)
        {
            ChargeControl(false);
            heroModelUnit.moveState = MoveActionState.None;
        }
    }

    protected void OnGround()
    {
        m_hero.status.fly = false;
        heroModelUnit.moveState = MoveActionState.None;
        heroModelUnitCtrlMain.SetForceMoveOnAir(false, 0f, Vector3.zero);
        heroModelUnitMain.aniCtrl.PlayAniState("charge", false);
        // DelayTime is in milliseconds and is converted to seconds for the timer.
        TimerManager.SetTimeOut(m_bulletLineCfg.DelayTime * 0.001f, MPUseBullet);
    }

    protected void MPUseBullet()
    {
        // Skips the shot if the skill or hero was released, the hero died, or the action was
        // broken or ended before the delay ran out.
        if (released || m_hero.released || !m_hero.heroData.alive || action.status == EActionStatus.None)
        {
            return;
        }
        action.status = EActionStatus.BackSwinging;
        Vector3 pos = Vector3.zero;
        // Uses the first fire slot snapped to the ground if there is one; otherwise the hero's
        // position.
        if (m_bulletLineCfg.GunFireSlot.Length > 0 && m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlotPosition(m_bulletLineCfg.GunFireSlot[0], out pos))
        {
            pos = global::졶.SceneManager.GetGround(pos);
        }
        else
        {
            pos = m_hero.position;
        }
        //计算最终向量
        int index = SBulletBase.GetMissleIndex();
        Vector3 data = pos;
        if (m_hero.isHeroMain)
        {
            // firePose carries the skill id and fireDir carries the explosion position, which
            // other clients read back in OnFightAtk.
            tos_fight_atk msg = new tos_fight_atk()
            {
                firePose = Skillid,
                fireDir = data,
                index = index,
                bullet_id = m_bulletID,
                action = 0,
                time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,
                type = 1
            };
            NetLayer.Send(msg);
        }

        SBulletBase bullet = m_bulletMgr.GetBullet(m_bulletLineCfg);
        bullet.SkillExplode(data, Vector3.zero);
        m_hero.PlaySoundFx("hero/pharah_pugong_shouji", m_hero.heroData.alive, -1); //立即播放子弹释放后的音效


        // While dragging, gravity is set to zero after the shot.
        if (heroModelUnitCtrlMain.dragCtrl.IsDrag)
        {
            heroModelUnitMain.gravity.SetGravity(0);
        }
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        heroModelUnit.aniCtrl.PlayAniState("charge", true);
        base.OPUseSkill(pos, target_ids);
    }

    protected void OPUseBullet(Vector3 curPos)
    {
        heroModelUnit.aniCtrl.PlayAniState("charge", false);
        // The missile index is drawn and not used here.
        SBulletBase.GetMissleIndex();

        Vector3 data = curPos;

        SBulletBase bullet = m_bulletMgr.GetBullet(m_bulletLineCfg);
        bullet.SkillExplode(data, Vector3.zero);
    }

    internal override void OnFightMultiAtk(toc_fight_multi_atk cmd)
    {
        // Only the first entry's position is used; an empty list does nothing.
        if (cmd.list.Length > 0)
        {
            OPUseBullet(cmd.list[0].fromPos);
        }
    }

    internal override void OnFightAtk(toc_fight_atk cmd)
    {
        base.OnFightAtk(cmd);
        OPUseBullet(cmd.fireDir);
    }

    protected override void OnEnded()
    {
        base.OnEnded();

        // Lifts the forbids and forced air movement set in MPUseSkill. Other heroes only stop the
        // charge animation.
        if (m_hero.isHeroMain)
        {
            ChargeControl(false);
            heroModelUnitCtrlMain.SetForceMoveOnAir(false, 0f, Vector3.zero);
            heroModelUnitMain.aniCtrl.PlayAniState("charge", false);
        }
        else
        {
            heroModelUnit.aniCtrl.PlayAniState("charge", false);
        }
    }

    /// <summary>
    /// The Add and Del calls must pair: MPUseSkill adds them, and OnEnded or OnBreaked removes
    /// them.
    /// </summary>
    private void ChargeControl(bool forbid)
    {
        if (forbid)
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

        // Returns the alert effect to the effect manager and releases the bullet manager created
        // in Init.
        SEffectManager.singleton.Reclaim(m_effect);
        m_bulletMgr.Release();
    }
}
