/*
 * Drives a hook projectile and the chain drawn from the hero's hand to the hook head. The local
 * hero fires through MPUseBullet, which sends a fight-attack message and then launches a bullet
 * from its own SBulletManager. Remote copies fire through OPUseBullet when OnFightAtk arrives.
 * DoSwingSkill records the caught hero, and the cast, swing and back-swing updates then move
 * startPos (the hook head, remapped into the first-view camera in FV mode) and redraw through
 * UpdateHook. CheckHookLine must resolve the model's bones before HookLine, HookStart or
 * HookEndSet are used, and OnEnded hides the chain and clears the hooking flag.
 */
using UnityEngine;

public class HookSkill : SkillBase
{
    /// <summary>
    /// Bullet config row for id shootHook, loaded in Init; its MotionID selects the motion row.
    /// </summary>
    private ConfigBulletLine bullet;
    private SBulletManager m_bulletManager;
    /// <summary>
    /// Motion row whose Speed and MaxDistance set the hook's speed and reach.
    /// </summary>
    private ConfigMotionLineLine motion;

    private LineRenderer HookLine;
	private Transform m_hookTran;
    private Transform HookStart;
	private Transform HookEndSet;
    private bool HookCancel;
    /// <summary>
    /// Current position of the hook head, despite the name. UpdateHook draws the line from
    /// HookEndSet to this point and moves the claw transform onto it.
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// Unit direction of the last shot. The third-view back-swing raycast reuses it, and an empty
    /// back-swing overwrites it every frame.
    /// </summary>
    private Vector3 fireDir;
    private int shootHook = 1202;
    /// <summary>
    /// Retraction speed of an empty hook. Init and MPUseBullet set it from the motion speed, and
    /// OnBeginBackSwing replaces it with distance divided by back-swing time.
    /// </summary>
    private float HookEndSpeed = 10;

    public HeroBase CatchTarget;
    /// <summary>
    /// Parsed once, when the type is first initialized, with the invariant culture so the decimal
    /// separator does not depend on locale. A value float.Parse cannot read throws at that point.
    /// </summary>
    public static float HookFaceDistance = float.Parse(ConfigMisc.GetValue("luba_hook_face_distance"), System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Bullet currently in flight. UpdateCast follows its position and OnEnded clears it.
    /// </summary>
    private SBulletBase m_bullet;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        // The bullet row must be loaded before the motion row, because the motion lookup needs its
        // MotionID.
        bullet = SGlobalConfig.bullet.GetLine(shootHook);
        
        // Each hook skill owns its own bullet manager bound to the hero; Release frees it.
        m_bulletManager = new SBulletManager();
        m_bulletManager.Init(m_hero);

        motion = ConfigManager.GetConfig<ConfigMotionLine>().GetLine(bullet.MotionID);
        HookEndSpeed = motion.Speed;
    }

    public override void Release()
    {
        base.Release();
        m_bulletManager.Release();
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        // After the base cast, the RoadHog skill manager is marked as hooking; OnEnded clears the
        // mark.
        base.CastSkill(target, param);
        (m_hero.skillMgr as SRoadHogSkillManager).IsHooking = true;
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        // A released skill, a released hero or a dead hero ignores the cast before any base logic
        // runs.
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }

        base.MPUseSkill(pos, target_ids);
        MPUseBullet();
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
    }

    internal override void OnFightAtk(toc_fight_atk atk)
    {
        base.OnFightAtk(atk);
        // Remote cast: a local bullet is fired along the direction carried in the server message.
        OPUseBullet(atk.fireDir);
    }

    public void MPUseBullet()
    {
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }

        // The bones must be resolved before GetMissleFirePos reads HookStart.
        CheckHookLine();

        // Cleared so that a target caught by an earlier shot does not carry into this swing.
        CatchTarget = null;

        var missleIndex = SBulletBase.GetMissleIndex();
        startPos = GetMissleFirePos();
        var fireDirParam = GetFireDir(startPos);

        // The attack message carries this skill, the aim direction, the bullet index and id, and
        // the seconds elapsed since the client's battle start time.
        var atk = new tos_fight_atk()
        {
            firePose = Skillid,
            fireDir = fireDirParam.fireDir,
            index = missleIndex,
            bullet_id = shootHook,
            action = 0,
            time = Time.realtimeSinceStartup - BattleDataCenter.singleton.StartClientTime,
            type = 1,
        };
        NetLayer.Send(atk);

        var startInfo = new SBulletManager.BulletFireParam()
        {
            firePos = startPos,
            fireDir = fireDirParam.fireDir,
            missleIndex = missleIndex,
            skillId = m_skillid
        };

        // The local bullet shadows the field; this.bullet is the config row.
        var bullet = m_bulletManager.GetBullet(this.bullet);
        m_bullet = bullet;
        bullet.Fire(startInfo);

        var hitPos = fireDirParam.hitPos;
        // In first view the hit point is projected to the screen through the main camera and then
        // back out through the hero's first-view camera, so the chain lines up with the first-view
        // model.
        if (m_hero.modelUnit.viewMode == EUnitViewMode.FV)
        {
            hitPos = CameraManager.singleton.WorldToScreenPoint(hitPos);
            hitPos = m_hero.fvCamera.ScreenToWorldPoint(hitPos);
        }

        // This can differ from the direction sent in the message, which may point at an assist
        // target or along the bare camera ray.
        fireDir = hitPos - startPos;
        fireDir.Normalize();

        // HookEndSpeed is reset here because OnBeginBackSwing of an earlier shot replaced it with
        // a distance-based speed.
        var config = ConfigManager.GetConfig<ConfigMotionLine>().GetLine(this.bullet.MotionID);
        HookEndSpeed = config.Speed;
        // Clearing the button flag drops HeroMainRoadHog back to the 5-second cooldown and the
        // power-grid assist height.
        if (m_hero.isHeroMain)
        {
            (m_hero.skillMgr as SRoadHogSkillManager).RightMouseBtnDowned = false;
        }
    }

    public void OPUseBullet(Vector3 dir)
    {
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }

        CheckHookLine();

        var firePos = GetMissleFirePos();
        CatchTarget = null;

        var missleIndex = SBulletBase.GetMissleIndex();
        var startInfo = new SBulletManager.BulletFireParam()
        {
            firePos = firePos,
            fireDir = dir,
            missleIndex = missleIndex,
            skillId = Skillid
        };

        var bullet = m_bulletManager.GetBullet(this.bullet);
        m_bullet = bullet;
        bullet.Fire(startInfo);

        // Stored so the back-swing can raycast from the hand along this direction. The bullet
        // itself receives dir before it is normalized.
        startPos = firePos;
        dir.Normalize();
        fireDir = dir;
    }

    /// <summary>
    /// Aims with the camera ray. If the ray hits ground or a hero model within motion.MaxDistance,
    /// the direction runs from startPos to the hit point. Otherwise it is the ray's own direction,
    /// and hitPos is MaxDistance ahead of the camera slot. For the main hero with the right button
    /// held and an assist enemy selected, the direction is replaced by one toward that enemy's
    /// centre while hitPos stays from the ray. The returned direction is not normalized.
    /// </summary>
    protected FireDirParam GetFireDir(Vector3 startPos)
    {
        FireDirParam fireDirParam = new FireDirParam();
        RaycastHit raycastHit;
        Ray ray = CameraManager.singleton.ray;
        if (Physics.Raycast(ray, out raycastHit, motion.MaxDistance, MapLayerMask.groundMask | MapLayerMask.heroModelMask))
        {
            fireDirParam.rayHit = true;
            fireDirParam.hitPos = raycastHit.point;
            fireDirParam.fireDir = raycastHit.point - startPos;
        }
        else
        {
            fireDirParam.rayHit = false;
            fireDirParam.hitPos = CameraManager.singleton.positionSlot  + CameraManager.singleton.forwardCamera * motion.MaxDistance;
            fireDirParam.fireDir = ray.direction;
        }

	    if (m_hero.isHeroMain && (m_hero as HeroMain).AssistSelectEnemy != null && (m_hero.skillMgr as SRoadHogSkillManager).RightMouseBtnDowned)
	    {
			fireDirParam.fireDir = (m_hero as HeroMain).AssistSelectEnemy.centerPos - startPos;
	    }

        return fireDirParam;
    }

    /// <summary>
    /// Resolves the bones on first use, then returns the hand position the hook leaves from.
    /// </summary>
    protected Vector3 GetMissleFirePos()
    {
        if (HookStart == null)
        {
            CheckHookLine();
        }
        return HookStart.position;
    }

    /// <summary>
    /// A servant is swapped for its master, so CatchTarget is the owning hero. A null target leaves
    /// CatchTarget null, which OnBeginSwing and the back-swing treat as a miss. The target's chest
    /// becomes the hook head, remapped in first view.
    /// </summary>
    public void DoSwingSkill(HeroBase target)
    {
        if (target is Servant)
        {
            target = (target as Servant).heroMaster;
        }

        CatchTarget = target;

        if (CatchTarget != null)
        {
            startPos = CatchTarget.chestPos;
            if (m_hero.modelUnit.viewMode == EUnitViewMode.FV)
            {
                startPos = CameraManager.singleton.WorldToScreenPoint(startPos);
                startPos = m_hero.fvCamera.ScreenToWorldPoint(startPos);
            }
        }

        // A catch arriving during the cast ends the cast at once and starts the swing.
        if (m_action.status == EActionStatus.Casting)
        {
            m_action.status = EActionStatus.Swinging;
            OnBeginSwing();
        }

        // This check comes after the state changes, so it guards only the hit sound.
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }

        if (CatchTarget != null)
        {
            m_hero.PlaySoundFx("hero/roadhog/roadhog_e_gouzhong", false, -1, 0, false);
        }
    }

    /// <summary>
    /// Sets the "hook" animator flag on a catch and "nohook" on a miss; OnEnded clears both.
    /// </summary>
    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();
        if (m_hero.heroData.alive)
        {
            if (CatchTarget != null)
            {
                m_hero.modelUnit.aniCtrl.SetBool("hook", true);
            }
            else
            {
                m_hero.modelUnit.aniCtrl.SetBool("nohook", true);
            }
        }
    }

    /// <summary>
    /// While the cast runs, the hook head follows the bullet, and the chain and claw are shown each
    /// frame. CheckHookLine left them hidden until now.
    /// </summary>
    protected override void UpdateCast()
    {
        base.UpdateCast();

        if (HookLine != null && m_bullet != null)
        {
            startPos = m_bullet.position;
            if (m_hero.modelUnit.viewMode == EUnitViewMode.FV)
            {
                startPos = CameraManager.singleton.WorldToScreenPoint(startPos);
                startPos = m_hero.fvCamera.ScreenToWorldPoint(startPos);
            }

            UpdateHook();
            m_hookTran.gameObject.TrySetActive(true);

			HookLine.gameObject.TrySetActive(true);
        }
    }

	/// <summary>
	/// The texture's x scale equals the chain length, so tiling grows with the distance: a 6-unit
	/// chain uses a scale of (6, 1).
	/// </summary>
	protected void UpdateHook()
    {
		var start = HookEndSet.position;
        var len = Vector3.Distance(start, startPos);
        HookLine.SetPosition(0, start);
        HookLine.SetPosition(1, startPos);
        HookLine.material.SetTextureScale("_MainTex", new Vector2(len, 1));

        m_hookTran.position = startPos;
    }

    /// <summary>
    /// With a live target the head tracks the target's chest; without one the head stays where the
    /// swing began.
    /// </summary>
    protected override void UpdateSwing()
    {
        base.UpdateSwing();

        if (HookLine != null)
        {
            if (CatchTarget != null && CatchTarget.modelUnit != null)
            {
                startPos = CatchTarget.chestPos;
                if (m_hero.modelUnit.viewMode == EUnitViewMode.FV)
                {
                    startPos = CameraManager.singleton.WorldToScreenPoint(startPos);
                    startPos = m_hero.fvCamera.ScreenToWorldPoint(startPos);
                }
            }

            UpdateHook();
        }
    }

    /// <summary>
    /// The speed is set so that an empty hook gets back within the back-swing time: 12 units over
    /// 0.6 seconds gives 20 units per second. In third view the head is then re-placed by
    /// raycasting from the hand along fireDir, at the hit point or at MaxDistance.
    /// </summary>
    protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();
        var missleStartPos = GetMissleFirePos();
        HookEndSpeed = Vector3.Distance(missleStartPos, startPos)/m_skillinfo.BackSwingTime;

        if (m_hero.modelUnit.viewMode == EUnitViewMode.TV)
        {
            RaycastHit raycastHit;
            if (Physics.Raycast(missleStartPos, fireDir, out raycastHit, motion.MaxDistance, MapLayerMask.groundMask | MapLayerMask.heroModelMask))
            {
                startPos = raycastHit.point;
            }
            else
            {
                startPos = missleStartPos + fireDir*motion.MaxDistance;
            }

            UpdateHook();
        }
    }

    /// <summary>
    /// A caught target keeps the head on its chest. Otherwise the head moves toward the hand by
    /// speed × deltaTime each frame: at 20 units per second and a 0.05-second frame it moves 1 unit
    /// closer.
    /// </summary>
    protected override void UpdateBackSwing()
    {
        base.UpdateBackSwing();
        if (HookLine != null)
        {
            if (CatchTarget != null && CatchTarget.modelUnit != null)
            {
                startPos = CatchTarget.chestPos;
                if (m_hero.modelUnit.viewMode == EUnitViewMode.FV)
                {
                    startPos = CameraManager.singleton.WorldToScreenPoint(startPos);
                    startPos = m_hero.fvCamera.ScreenToWorldPoint(startPos);
                }
            }
            else
            {
                var missleStartPos = GetMissleFirePos();
                fireDir = startPos - missleStartPos;
                fireDir.Normalize();
                startPos -= fireDir*HookEndSpeed*Time.deltaTime;
            }

            UpdateHook();
        }
    }

    /// <summary>
    /// Resolves the bones only while HookLine is null, using the view mode at that moment; a later
    /// view change does not re-resolve them.
    /// </summary>
    private void CheckHookLine()
    {
        if (HookLine == null)
        {
            var viewMode = m_hero.modelUnit.viewMode;
            UpdateHookTrans(viewMode);
        }
    }

    //根据视图模式更新发射点
    private void UpdateHookTrans(EUnitViewMode mode)
    {
        // First view finds Bip_LeftHand directly under the model, and third view uses the full
        // bone path; in both modes start and end are the same hand bone. The chain and claw start
        // hidden until UpdateCast shows them.
        if (mode == EUnitViewMode.FV)
        {
			//hook weapon		
			m_hero.modelUnit.transform.Find("luba_liantiao").gameObject.TrySetActive(true);
			HookLine = m_hero.modelUnit.transform.Find("luba_liantiao/liantiao").GetComponent<LineRenderer>();
			m_hookTran = m_hero.modelUnit.transform.Find("luba_liantiao/zhua");
			HookStart = m_hero.modelUnit.transform.Find("Bip_LeftHand");

			HookEndSet = m_hero.modelUnit.transform.Find("Bip_LeftHand");
        }
        else
        {
            HookStart = m_hero.modelUnit.transform.Find("Bip_Hips/Bip_Spine/Bip_Chest/Bip_Neck/Bip_LeftShoulder/Bip_LeftUpperArm/Bip_LeftLowerArm/Bip_LeftHand");
            HookEndSet = m_hero.modelUnit.transform.Find("Bip_Hips/Bip_Spine/Bip_Chest/Bip_Neck/Bip_LeftShoulder/Bip_LeftUpperArm/Bip_LeftLowerArm/Bip_LeftHand");

			m_hero.modelUnit.transform.Find("luba_liantiao").gameObject.TrySetActive(true);
			HookLine = m_hero.modelUnit.transform.Find("luba_liantiao/liantiao").GetComponent<LineRenderer>();
			m_hookTran = m_hero.modelUnit.transform.Find("luba_liantiao/zhua");
        }

		HookLine.gameObject.TrySetActive(false);
        m_hookTran.gameObject.TrySetActive(false);
    }

    private Ray GetAssistRay()
    {
        var assistWeapon = m_hero.weaponMgr.curWeapon;
        return assistWeapon.GetFireRay(assistWeapon.m_firstUnit);
    }

    /// <summary>
    /// A cancel during the cast does not end the skill. It switches to the swing, so the hook still
    /// plays its swing and back-swing. Any other status uses the base cancel.
    /// </summary>
    public override void MPCancelSkill()
    {
        if (m_action.status == EActionStatus.Casting)
        {
            m_action.status = EActionStatus.Swinging;
            OnBeginSwing();
            return;
        }

        base.MPCancelSkill();
    }

    protected override void OnEnded()
    {
        base.OnEnded();
        (m_hero.skillMgr as SRoadHogSkillManager).IsHooking = false;
        if (HookLine != null)
        {
			HookLine.gameObject.TrySetActive(false);
			m_hookTran.gameObject.TrySetActive(false);
        }

        m_bullet = null;
        // The animator flags are reset only for a living hero.
        if (m_hero.heroData.alive)
        {
            m_hero.modelUnit.aniCtrl.SetBool("hook", false);
            m_hero.modelUnit.aniCtrl.SetBool("nohook", false);
        }
    }
}
