/*
 * Runs a channelled multi-rocket ultimate with a beam effect. While swinging, the living main hero
 * fires a volley every m_bulletFireInterval from up to CIRCLE_NUM RocketPos muzzles on its model
 * until m_bulletCnt reaches m_totBulletNum, then moves to back-swing. Each volley is fired locally
 * and sent as one multi-attack packet, which other clients replay through OnFightMultiAtk. The
 * first volley loads a beam onto the first muzzle. Casting freezes the main hero's position
 * through the same event JumpSkill listens to; ending unfreezes it, hides the muzzle glows and
 * announces the ultimate is off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LaserSkill : SkillBase
{
    /// <summary>
    /// Rockets per volley, added to m_bulletCnt even when fewer muzzles exist: 100 / 4 = 25 volleys
    /// at 0.5 s apart, about 12.5 s of fire.
    /// </summary>
    private const int CIRCLE_NUM = 4;

    private const string SpecialGUNEffect = "chaliya_pugong";

    /// <summary>
    /// Bullet config row; its MotionID selects the parabola config that gives rocket speed and
    /// range.
    /// </summary>
    private int m_bulletId = 206;
    private int m_totBulletNum = 100;
    private float m_bulletFireInterval = 0.5f;
    private ConfigBulletLine m_bulletLine;
    private ConfigMotionParabolaLine m_parabolaCfg;
    private SBulletManager m_bulletMgr;
    private int m_bulletCnt;
    /// <summary>
    /// Last freeze value dispatched by FreezePos; repeating the same value dispatches nothing.
    /// </summary>
    private bool m_bModelIsVisible;
    private float m_curbulletFireTime;
    private int m_missileIdx;
    private Assets.Scripts.Game.BattleLineConnect m_laserCtrl;
    /// <summary>
    /// Set when the beam load is requested, so the effect is requested at most once per instance,
    /// even before it arrives.
    /// </summary>
    private bool m_isSpecialGun;
    /// <summary>
    /// Muzzles cached at cast start; OnLoadLaser and ComputerRay use the first entry.
    /// </summary>
    private RocketPos[] m_gunArr;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_bulletLine = SGlobalConfig.bullet.GetLine(m_bulletId);
        m_parabolaCfg = SGlobalConfig.motionParabola.GetLine(m_bulletLine.MotionID);        
        m_bulletMgr = new SBulletManager();
        m_bulletMgr.Init(m_hero);
        PreLoadUtil.PreLoadMissileBullet(m_bulletLine, m_bulletMgr, m_hero);
    }
    public override void Release()
    {
        base.Release();
        m_bulletMgr.Release();
    }
    private void CastBullets(int gunNum) 
    {
        // Camera pitch and yaw; model-space muzzle offsets and the hero's centre offset are
        // rotated by it around the hero position.
        Quaternion rotation = Quaternion.Euler(CameraManager.singleton.localAngleSlot.x, CameraManager.singleton.localAngleSlot.y, 0f);

		Vector3 center = rotation * (m_hero.centerPos - m_hero.position) + m_hero.position;

        int num = 0;
        RocketPos[] gunPosArr = heroModelUnit.gameObject.GetComponentsInChildren<RocketPos>(); 
       
        List<RocketPos> gunPosList = new List<RocketPos>(gunPosArr);
        List<RocketPos> usingPosList = new List<RocketPos>();
        int needGun = gunNum;
        // All muzzles are used when there are no more than gunNum of them; otherwise the first
        // gunNum muzzles are used.
        if (gunPosArr.Length <= needGun)
        {
            usingPosList = gunPosList;
        }
        else
        {
            usingPosList = gunPosList.GetRange(0, needGun);
        }

        p_multi_atk_info[] infoarr = new p_multi_atk_info[usingPosList.Count];
        for (num = 0; num < usingPosList.Count; num++)
        {
            Vector3 speedDir;
            Vector3 forward = CameraManager.singleton.forwardCamera;
            speedDir = forward.normalized * m_parabolaCfg.MaxDistance;
			Vector3 targetGunPos = rotation * usingPosList[num].transform.localPosition + m_hero.position;
            Vector3 Dir = ((targetGunPos - center));
            // Launch velocity points from the rotated hero centre out through this muzzle, with
            // magnitude Speed plus a random extra between MinSpeedAdd and MaxSpeedAdd, so the
            // rockets spread outward.
            Vector3 dir1 = Dir.normalized * (m_parabolaCfg.Speed + UnityEngine.Random.Range(m_parabolaCfg.MinSpeedAdd, m_parabolaCfg.MaxSpeedAdd));
            Vector3 pos = usingPosList[num].transform.position;
			// For the main hero the muzzle position goes to screen space through the hero's
			// fvCamera, then back to world space through the main camera.
			if (m_hero is HeroMain)
			{
				pos = m_hero.fvCamera.WorldToScreenPoint(pos);
				pos = CameraManager.singleton.ScreenToWorldPoint(pos);
			}
            FireRocket(pos, usingPosList[num].transform.forward.normalized, dir1);
			infoarr[num] = new p_multi_atk_info()
			{
				speedDir = dir1,
				fromPos = pos,
                fireDir = usingPosList[num].transform.forward.normalized,
			};
            // Only the first muzzle starts the beam load and sets the beam end, MaxDistance along
            // its forward.
            if(num == 0)
            {
                if(m_laserCtrl == null && !m_isSpecialGun)
                {
                    m_isSpecialGun = true;
                    PrePareSpecialGUN();
                }
                if(m_laserCtrl != null)
                {
                    Vector3 endpoint = usingPosList[num].transform.position + usingPosList[num].transform.forward.normalized * m_parabolaCfg.MaxDistance;
                    m_laserCtrl.PostionUpdate(endpoint);
                    m_laserCtrl.SetLaserWidth(1f);
                }
            }
        }
		tos_fight_multi_atk rocketAtkPacket = new tos_fight_multi_atk()
		{
			list = infoarr,
			skill_id = this.Skillid,
		};
		NetClient.Send(rocketAtkPacket);
    }
    protected override void UpdateSwing()
    {
        base.UpdateSwing();
        // Only the living main hero counts and fires; other heroes fire from received packets.
        if(m_hero.isHeroMain && m_hero.heroData.alive)
        {
            Logger.Log(string.Format("<color=#2EC827>【菲亚大招】m_bulletCnt: {0}, m_totBulletNum: {1}</color>", m_bulletCnt, m_totBulletNum));
            // With 100 rockets at 4 per volley, back-swing starts on the update after the 25th
            // volley.
            if(m_bulletCnt >= m_totBulletNum)
            {
                action.status = EActionStatus.BackSwinging;
                return;
            }
            m_curbulletFireTime += Time.deltaTime;
            if (m_curbulletFireTime >= m_bulletFireInterval)
            {
                Logger.Log(string.Format("<color=#2EC827>【菲亚大招】m_curbulletFireTime, {0}</color>", m_curbulletFireTime));
                CastBullets(CIRCLE_NUM);
				m_bulletCnt += CIRCLE_NUM;
                m_curbulletFireTime = 0f;
            }
        }
        // While the hero is dead, the ultimate-off event is dispatched on every swing update.
        if(!m_hero.heroData.alive)
        {
            GameDispatcher.Dispatch<bool, HeroBase>("skill_pharah_ultimateskill", false, m_hero);
        }
    }
    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
        // Other heroes go straight to swinging so their glows and fly effect show; UpdateSwing
        // does not fire for them.
        action.status = EActionStatus.Swinging;
        ShowGun();
        if(m_hero.modelUnit is HeroModelUnitOtherPharah)
        {
            (m_hero.modelUnit as HeroModelUnitOtherPharah).ShowFlyEffect(true);
        }
    }

    private void ShowGun()
    {
        RocketPos[] gunPosArr = heroModelUnit.gameObject.GetComponentsInChildren<RocketPos>(); 
        // Own-side heroes light each muzzle's own-side node, enemies its enemy node; HideGun
        // mirrors this choice.
        if(!m_hero.isEnemy)
        {
            for (int i = 0; i < gunPosArr.Length; i++)
            {
                gunPosArr[i].ShowGuang();
            }
        }  
        else
        {
            for (int i = 0; i < gunPosArr.Length; i++)
            {
                gunPosArr[i].ShowGuangEnemy();
            }
        }     
    }
    private void HideGun()
    {
        RocketPos[] gunPosArr = heroModelUnit.gameObject.GetComponentsInChildren<RocketPos>(); 
        if(!m_hero.isEnemy)
        {
            for (int i = 0; i < gunPosArr.Length; i++)
            {
                gunPosArr[i].HideGuang();
            }
        } 
        else
        {
            for (int i = 0; i < gunPosArr.Length; i++)
            {
                gunPosArr[i].HideGuangEnemy();
            }
        }
    }
    public void FireRocket(Vector3 startpos, Vector3 dir, Vector3 speedDir)
    {
        // Aims at the ground point hit along dir within 1000 units, or along dir itself when
        // nothing is hit. speedDir carries the launch velocity, and m_missileIdx ties the rocket
        // to the swing's attack packet.
        FireDirParam FireDir = GetFireDir(startpos, dir);
        SBulletManager.BulletFireParam settings = new SBulletManager.BulletFireParam()
        {
            firePos = startpos,
            fireDir = FireDir.fireDir,
            missleIndex = m_missileIdx,
            skillId = Skillid,
            speedDir = speedDir,
        };
        SBulletBase dBullet = m_bulletMgr.GetBullet(m_bulletLine);
        dBullet.Fire(settings);
    }

    protected FireDirParam GetFireDir(Vector3 startPos, Vector3 dir)
    {
        FireDirParam fireDir;
        fireDir = new FireDirParam();
        RaycastHit hitInfo;
        if (Physics.Raycast(startPos, dir, out hitInfo, 1000f, MapLayerMask.groundMask))
        {
            fireDir.rayHit = true;
            fireDir.hitPos = hitInfo.point;
            fireDir.fireDir = hitInfo.point - startPos;
        }
        else
        {
            fireDir.rayHit = false;
            // With no hit, the reported hit point is 50 units ahead of the camera.
            fireDir.hitPos = CameraManager.singleton.positionSlot + CameraManager.singleton.forwardCamera * 50f;
            fireDir.fireDir = dir;
        }
        return fireDir;
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();
        FreezePos(true);
        // Counters reset so every cast fires a full volley sequence.
        m_bulletCnt = 0;
        m_curbulletFireTime = 0f;
        // Cached before the first volley, since OnLoadLaser needs m_gunArr[0] once the beam effect
        // loads.
        m_gunArr = heroModelUnit.gameObject.GetComponentsInChildren<RocketPos>();
    }
    protected override void OnEnded()
    {
        HideGun();
        base.OnEnded();
        GameDispatcher.Dispatch<bool, HeroBase>("skill_pharah_ultimateskill", false, m_hero);
        FreezePos(false);
        if(m_hero.modelUnit is HeroModelUnitOtherPharah)
        {
            (m_hero.modelUnit as HeroModelUnitOtherPharah).ShowFlyEffect(m_hero.status.fly);
        }
    }
    private void FreezePos(bool f)
    {
        if (m_hero.isHeroMain)
        {
            // Skips the dispatch when the value is unchanged; freezing also clears an active
            // knockback.
            if (heroModelUnitMain != null && m_bModelIsVisible != f)
            {
                GameDispatcher.Dispatch<bool>("mainplayer_freeze_pos", f);
                m_bModelIsVisible = f;
                if (f && heroModelUnit.status.hitBack)
                {
                    heroModelUnitCtrlMain.hitBackCtrl.ClearHitBack();
                }
            }
        }
        else
        {
            // Other heroes only toggle the fly animation.
            heroModelUnit.aniCtrl.Play("fly", f);
        }
    }
    internal override void OnFightMultiAtk(toc_fight_multi_atk gun_atk_info)
    {
        // Replays every rocket from another client's volley with its sent start, direction and
        // velocity.
        for(int i = 0; i < gun_atk_info.list.Length; i++)
        {
            FireRocket(gun_atk_info.list[i].fromPos, gun_atk_info.list[i].fireDir, gun_atk_info.list[i].speedDir);
        }
    }
    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();
        ShowGun();
        if (m_hero.isHeroMain)
        {
            // One missile index is allocated per swing and shared by every rocket fired during it.
            m_missileIdx = SBulletBase.GetMissleIndex();
            tos_fight_atk packet = new tos_fight_atk
            {
                firePose = this.Skillid,
                fireDir = Vector3.zero,
                index = m_missileIdx,
                bullet_id = m_bulletId,
                action = 0,
                time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,
                type = 1,
            };
            NetLayer.Send(packet);
        }
        if (m_hero.heroData.alive)
        {
            GameDispatcher.Dispatch<bool, HeroBase>("skill_pharah_ultimateskill", true, m_hero);
        }
    }
    private void PrePareSpecialGUN()
    {
        // Loads the beam prefab asynchronously; OnLaserLoaded attaches it when it arrives.
        string effectName = SEffectManager.GetEffectName(SpecialGUNEffect, false);
        string effectpath = PathHelper.GetEffectPrefabPath(effectName);
        ResourceManager.LoadBattlePrefab(effectpath, OnLaserLoaded, EResType.Battle, false, false);
    }

    private void OnLaserLoaded(GameObject clip, uint resId)
    {
        OnLoadLaser(clip);
    }

    private void OnLoadLaser(GameObject clip)
    {
        // Parents the beam to the first cached muzzle with an identity local transform, and gives
        // it a ray along that muzzle's forward so the beam tracks the gun.
        Transform gunpos = m_gunArr[0].transform;
        Transform t = clip.transform;
        t.SetParent(gunpos);
        t.localPosition = Vector3.zero;
        t.localEulerAngles = Vector3.zero;
        t.localScale = Vector3.one;
        m_laserCtrl = ExtendFuncHelper.AddMissingComponent<Assets.Scripts.Game.BattleLineConnect>(clip);
        m_laserCtrl.followTarget = gunpos;
        m_laserCtrl.isFV = m_hero.isFV;
        m_laserCtrl.GetRay = ComputerRay;
    }

    private Ray ComputerRay()
    {
        Ray ray = new Ray(m_gunArr[0].transform.position, m_gunArr[0].transform.forward);
        return ray;
    }
}
