/*
 * Fires a burst of up to missleCount missiles for the local main hero, spread evenly over the
 * skill's swing time. Each missile leaves from a RocketPos launch point on the hero model, is
 * fired locally at once, and each batch is sent to the server. Other clients replay those batches
 * through OnFightMultiAtk. Init loads the bullet and parabola config, creates a private bullet
 * manager and works out the fire rate. OnBeginCast resets the counters and freezes the main
 * player's position, OnBeginSwing shows the launcher effects and announces the attack, UpdateSwing
 * meters out missiles frame by frame, and OnEnded hides the effects and unfreezes.
 */
using System;
using UnityEngine;

public class RocketSkill : SkillBase
{
    /// <summary>
    /// Bullet config line used for the missile bullets and their parabola motion; it is also sent
    /// as bullet_id.
    /// </summary>
    int missleID = 204;
    int missleCount = 100;//每次最多发射多少枚
    ConfigBulletLine m_missleLine;
    ConfigMotionParabolaLine m_bulletParabola;
    SBulletManager mBulletMgr;

    /// <summary>
    /// Worked out once in Init from missleCount and the skill's SwingTime.
    /// </summary>
    private float mFireSpeed = 0;//每秒发射的数量
    private float mTimePerBullet = 0;//发射每颗子弹的时间间隔
    private int mBulletFired = 0;//已经发射的子弹数量    
    private float mDelta = 0;

    private bool isDisabled = false;

    /// <summary>
    /// Chosen once per swing in OnBeginSwing and passed to every rocket fired during that swing.
    /// </summary>
    private int mLastBulletModelIndex;//上一颗火箭的模型  


    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_missleLine = SGlobalConfig.bullet.GetLine(missleID);
        m_bulletParabola = SGlobalConfig.motionParabola.GetLine(m_missleLine.MotionID);

        // Each skill instance owns its own bullet manager, which Release frees.
        mBulletMgr = new SBulletManager();
        mBulletMgr.Init(m_hero);

        PreLoadUtil.PreLoadMissileBullet(m_missleLine, mBulletMgr, m_hero);

        // With SwingTime 2, for example, mFireSpeed is 100 / 2 = 50 missiles per second and
        // mTimePerBullet is 0.02 seconds.
        mFireSpeed = missleCount / SkillInfo.SwingTime;
        mTimePerBullet = 1 / mFireSpeed;

    }

    public override void Release()
    {
        base.Release();
        mBulletMgr.Release();
    }

    private void CreateAndFireBullet(int count)
    {
        // A rotation built from the camera's pitch and yaw slot angles, used to turn hero-relative
        // offsets to follow the view.
        Quaternion cameraQuaternion = Quaternion.Euler(CameraManager.singleton.localAngleSlot.x, CameraManager.singleton.localAngleSlot.y, 0);

        // Rotates the hero's center point about the hero's position, giving the reference point
        // the missiles spread out from.
        Vector3 heroCenter = cameraQuaternion * (m_hero.centerPos - m_hero.position) + m_hero.position;
        int i = 0;

        RocketPos[] rocketPos = this.heroModelUnit.gameObject.GetComponentsInChildren<RocketPos>();
        System.Collections.Generic.List<RocketPos> rocketPosList = new System.Collections.Generic.List<RocketPos>(rocketPos);
        System.Collections.Generic.List<RocketPos> fireRocketPosList = new System.Collections.Generic.List<RocketPos>();

        int num = count;
        int loopMax = num;
        int index = 0;
        // With fewer launch points than requested, every point fires once, so this call launches
        // fewer than count missiles; UpdateSwing still adds the full count to mBulletFired.
        // Otherwise count distinct points are drawn at random without replacement.
        if (rocketPos.Length < num)
        {
            loopMax = rocketPos.Length;
            fireRocketPosList = rocketPosList;
        }
        else
        {
            for (i = 0; i < loopMax; i++)
            {
                index = UnityEngine.Random.Range(0, rocketPosList.Count);
                fireRocketPosList.Add(rocketPosList[index]);
                rocketPosList.RemoveAt(index);
            }
        }

        p_multi_atk_info[] multi_info = new p_multi_atk_info[fireRocketPosList.Count];

        for (i = 0; i < fireRocketPosList.Count; i++)
        {
            // The aim is the camera's forward direction scaled to the parabola's MaxDistance, and
            // it is then jittered by up to ±6 degrees on each axis.
            Vector3 fireDir = CameraManager.singleton.forwardCamera.normalized * m_bulletParabola.MaxDistance;

            // Approximates the launch point in world space from its local position, rotated by the
            // camera and offset by the hero position.
            Vector3 fireVec = cameraQuaternion * ((Component)fireRocketPosList[i]).transform.localPosition + m_hero.position;

            Vector3 centerToAima = fireVec - heroCenter;

            float zanwei1 = UnityEngine.Random.Range(-6f, 6f);
            float zanwei2 = UnityEngine.Random.Range(-6f, 6f);
            float zanwei3 = UnityEngine.Random.Range(-6f, 6f);

            fireDir = Quaternion.Euler(zanwei1, zanwei2, zanwei3) * fireDir;

            // Points from the launch point to the jittered aim point; normalized, it becomes the
            // fire direction.
            Vector3 speedDir = heroCenter + fireDir - fireVec;

            // The initial velocity points outward from the hero center through the launch point.
            // Its size is the base Speed plus a random extra, e.g. Speed 10 with extras from 0 to
            // 2 gives 10 to 12.
            Vector3 speedVec = centerToAima.normalized * (m_bulletParabola.Speed + UnityEngine.Random.Range(m_bulletParabola.MinSpeedAdd, m_bulletParabola.MaxSpeedAdd));


            Vector3 pos = ((Component)fireRocketPosList[i]).transform.position;
            // For the main hero the position is carried from first-person camera screen space into
            // main camera world space, so the missile starts where the launcher is drawn.
            if (m_hero is HeroMain)
            {
                pos = m_hero.fvCamera.WorldToScreenPoint(pos);
                pos = CameraManager.singleton.ScreenToWorldPoint(pos);

            }
            FireRocket(pos, speedDir.normalized, speedVec);
            multi_info[i] = new p_multi_atk_info()
            {
                speedDir = speedVec,
                fromPos = pos,
                fireDir = speedDir.normalized,
            };

        }

        // Sends a single message per call that carries every missile in this batch, so remote
        // clients can replay them.
        tos_fight_multi_atk sendMsg = new tos_fight_multi_atk()
        {
            list = multi_info,
            skill_id = this.Skillid,
        };

        NetClient.Send(sendMsg);

    }

    protected override void UpdateSwing()
    {
        // Only the main hero, and only while alive, fires; on other clients missiles come from
        // OnFightMultiAtk.
        base.UpdateSwing();
        if (m_hero.isHeroMain && m_hero.heroData.alive)
        {
            // After all missleCount missiles are out, the skill moves on to back-swing.
            if (mBulletFired >= missleCount)
            {
                action.status = EActionStatus.BackSwinging;
                return;
            }
            mDelta += UnityEngine.Time.deltaTime;
            
            if (mDelta >= mTimePerBullet)
            {
                // Elapsed time accumulates and is turned into whole missiles. At 50 per second, a
                // 0.05 s backlog gives floor(2.5) = 2 missiles, and 0.05 - 2 * 0.02 = 0.01 s
                // carries over to the next frame.
                int count = UnityEngine.Mathf.FloorToInt(mDelta * mFireSpeed);
                
                // Trims the last batch so the total never passes missleCount.
                if (mBulletFired + count > missleCount)
                {
                    count = missleCount - mBulletFired; 
                }
                CreateAndFireBullet(count);
                mBulletFired += count;
                
                mDelta -= mTimePerBullet * count;
                
                
            }
        }
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
        // Enters the swing directly, shows the launcher effects and, for a
        // HeroModelUnitOtherPharah model, turns on the fly effect.
        action.status = EActionStatus.Swinging;

        BeginAttack();
        if (m_hero.modelUnit is HeroModelUnitOtherPharah)
        {
            (m_hero.modelUnit as HeroModelUnitOtherPharah).ShowFlyEffect(true);
        }
    }
    private void BeginAttack()
    {

        RocketPos[] rocketPos = this.heroModelUnit.gameObject.GetComponentsInChildren<RocketPos>();
        // Launch-point glow has separate ally and enemy variants, chosen by isEnemy; EndAttack
        // mirrors this choice.
        if (m_hero.isEnemy == false)
        {
            for (int i = 0; i < rocketPos.Length; i++)
            {
                rocketPos[i].ShowGuang();
            }
        }
        else
        {
            for (int i = 0; i < rocketPos.Length; i++)
            {
                rocketPos[i].ShowGuangEnemy();
            }
        }

    }
    private void EndAttack()
    {
        RocketPos[] rocketPos = this.heroModelUnit.gameObject.GetComponentsInChildren<RocketPos>();
        if (m_hero.isEnemy == false)
        {
            for (int i = 0; i < rocketPos.Length; i++)
            {
                rocketPos[i].HideGuang();
            }
        }
        else
        {
            for (int i = 0; i < rocketPos.Length; i++)
            {
                rocketPos[i].HideGuangEnemy();
            }
        }
    }
    /// <summary>
    /// The direction passed in is refined by a raycast, the rocket comes from the shared bullet
    /// manager, and it uses the model index picked at swing start.
    /// </summary>
    public void FireRocket(Vector3 startpos, Vector3 dir, Vector3 speedDir)
    {
        FireDirParam dirParam = GetFireDir(startpos, dir);
        SBulletManager.BulletFireParam fireParam = new SBulletManager.BulletFireParam()
        {
            firePos = startpos,
            fireDir = dirParam.fireDir,
            missleIndex = mLastBulletModelIndex,
            skillId = Skillid,
            speedDir = speedDir

        };
        SBulletBase bullet = mBulletMgr.GetBullet(m_missleLine);
        bullet.Fire(fireParam);

    }

    protected FireDirParam GetFireDir(Vector3 startPos, Vector3 dir)
    {
        FireDirParam rst;
        rst = new FireDirParam();
        RaycastHit hit;
        // Casts up to 1000 units against hero models and ground. On a hit, the fire direction is
        // the un-normalized vector to the hit point. On a miss, the given direction is kept and
        // hitPos becomes a point 50 units ahead of the camera.
        if (Physics.Raycast(startPos, dir, out hit, 1000, MapLayerMask.heroModelMask | MapLayerMask.groundMask))
        {
            rst.rayHit = true;
            rst.hitPos = hit.point;
            rst.fireDir = hit.point - startPos;
        }
        else
        {
            rst.rayHit = false;
            rst.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50;
            rst.fireDir = dir;
        }
        return rst;
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();

        SetDisable(true);

        // Counters reset on every cast, so each use fires a fresh burst.
        mBulletFired = 0;
        mDelta = 0;




    }

    protected override void OnEnded()
    {
        // Effects are hidden before the base cleanup, and the position freeze is lifted
        // afterwards.
        EndAttack();
        base.OnEnded();
        SetDisable(false);

        // The fly effect returns to whatever the hero's current fly status is.
        if (m_hero.modelUnit is HeroModelUnitOtherPharah)
        {
            (m_hero.modelUnit as HeroModelUnitOtherPharah).ShowFlyEffect(m_hero.status.fly);
        }

    }

    /// <summary>
    /// The main hero is frozen through a global event that is sent only when the state changes;
    /// isDisabled records what was last sent, and nothing happens while heroModelUnitMain is null.
    /// Other heroes just toggle the fly animation.
    /// </summary>
    private void SetDisable(bool isDisable)
    {
        if (m_hero.isHeroMain)
        {
            if (heroModelUnitMain != null)
            {
                if (isDisabled != isDisable)
                {
                    // Freezing during a hit-back clears the hit-back so the hero doesn't drift
                    // while locked in place.
                    GameDispatcher.Dispatch<bool>("mainplayer_freeze_pos", isDisable);
                    isDisabled = isDisable;
                    //特殊处理-如果受击中硬直则强制结束
                    if (isDisable && heroModelUnit.status.hitBack)
                    {
                        heroModelUnitCtrlMain.hitBackCtrl.ClearHitBack();
                    }
                }
            }
        }
        else
        {
            heroModelUnit.aniCtrl.SetBool("fly", isDisable);
        }
    }


    #region 网络处理

    //收到其他玩家施放技能消息，处理产生子弹发射行为
    internal override void OnFightMultiAtk(toc_fight_multi_atk msg)
    {
        // Replays each remote missile entry through the same FireRocket path used locally.
        for (int i = 0; i < msg.list.Length; i++)
        {
            FireRocket(msg.list[i].fromPos, msg.list[i].fireDir, msg.list[i].speedDir);
        }
    }

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();

        BeginAttack();
        if (m_hero.isHeroMain)
        {
            // The model index sent here is reused by every rocket fired locally during this swing.
            mLastBulletModelIndex = SBulletBase.GetMissleIndex();
            tos_fight_atk sendMsg = new tos_fight_atk()
            {
                firePose = Skillid,
                fireDir = Vector3.zero,
                index = mLastBulletModelIndex,
                bullet_id = missleID, //子弹id
                action = 0,
                time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,
                type = 1  //1主动技能 2普通攻击
            };
            NetClient.Send(sendMsg);
        }
    }

    #endregion
}
