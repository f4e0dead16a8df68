/*
 * The local player's hero extends the shared hero base with a first-person model and camera,
 * position sync to the server, aim-assist selection and stackable action restrictions. Update
 * drives the assist selectors, a timed SendPosToServer and a smooth look-at. SendPosToServer sends
 * a compact move packet and starts a UDP ping, and Handle_Actor_Heart matches its reply. Proto_*
 * handlers react to server messages for revive, death, hits and skills, and pass life and power
 * changes on through GameDispatcher. A static singleton is set in the constructor and cleared in
 * Release, and AddEvent and RemoveEvent register and unregister the same listeners.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HeroMain : HeroBase
{
    /// <summary>
    /// Set by the first constructed instance and cleared in Release; a second construction logs an
    /// error and leaves the existing reference in place.
    /// </summary>
    public static HeroMain singleton;

    /// <summary>
    /// Last position, rotation and move state that were actually sent; SendPosToServer compares the
    /// current values against these to decide whether a packet is needed.
    /// </summary>
    Vector3 m_lastSendPos;
    Vector3 m_lastSendEulerAngles;
    MoveActionState m_lastSendMoveState;

    /// <summary>
    /// Accumulates Time.deltaTime in Update and is reset to 0 each time it reaches SendPosInterval.
    /// </summary>
    float m_timeSinceLastSendPos = 0;

    /// <summary>
    /// Sequence number written into each move packet and then incremented; in an unchecked context
    /// it wraps from 32767 to -32768. SetPosTimeStamp copies it from another instance so the
    /// numbering continues.
    /// </summary>
    short m_positionTimeStamp = 0;

    public bool m_speedModify = false;      // 是否使用 buff 加速了

    public global::졶.GunScope m_gunScope = null;

    /// <summary>The aim-assist markers on the selected enemy and friend.</summary>
    public AssistAimMarker cha_eins = new AssistAimMarker();
    public AssistAimMarker cha_electric = new AssistAimMarker();
    internal AssistAimMarker 젌졖 { get { return cha_eins; } }

    /// <summary>
    /// Set by the born-area trigger event and read through InBornArea.
    /// </summary>
    bool m_ai_inBornArea = false;

    /// <summary>
    /// Created in InitManager with the game rule's KickOutTime; records the last action type and
    /// its timestamp for SetLastAction and the GetLastAction* methods.
    /// </summary>
    private UnOnlineCheck m_coolingTimeMgr;

    /// <summary>
    /// Created lazily by ShowAssistLine and parented to the model; Release drops the reference.
    /// </summary>
    internal LineRenderer m_assistLine;
    /// <summary>
    /// Both selectors are updated every frame in Update when not null; HeroMainAna assigns them in
    /// its Init.
    /// </summary>
    internal AssistSelect m_assistSelectEnemy;
    internal AssistSelect m_assistSelectFriend;

    /// <summary>
    /// TimerManager handle of the pending idle voice line; 0 means nothing is scheduled.
    /// </summary>
    int m_timerFreeSound = 0;

    /// <summary>
    /// Point the view turns toward while m_lookAtTime is positive; set by Proto_Behit.
    /// </summary>
    Vector3 m_lookAtPos;
    /// <summary>
    /// realtimeSinceStartup of the last hit sound, used to allow at most one hit sound every 0.4
    /// seconds.
    /// </summary>
    float m_lastBeHitSoundFxTime = 0;

    /// <summary>
    /// Filled from heroCfg.assistSelectTargetHeight in Init and adjustable through the public
    /// height properties.
    /// </summary>
    float m_assistSelectFriendHeight = 0;
    float m_assistSelectEnemyHeight = 0;

    /// <summary>
    /// -1 means the unchanged-state timer is not running; otherwise it holds the timeSinceLevelLoad
    /// at which it started.
    /// </summary>
    float m_sendClientPosTimer = -1;
    /// <summary>
    /// FlipMainCamera passes this as the previous hand and then overwrites it with the new one.
    /// </summary>
    private int m_holdHand = (int)GlobalBattleParams.singleton.GetBattleParam("HoldHand"); //0左，1右
    float m_reserveFactor = 1;
    /// <summary>
    /// Seconds of smooth look-at left; Update counts it down and calls LookAtSmooth while it is
    /// above 0.
    /// </summary>
    float m_lookAtTime = -1;

    public HeroMain()
        : base()
    {
        Logger.Warning("New HeroMain");
        // A second instance returns here without clearing m_gunScope or replacing the static
        // reference.
        if (singleton != null)
        {
            Logger.Error("HeroMain is a singleton!!");
            return;
        }
        m_gunScope = null;
        singleton = this;
    }

    /// <summary>
    /// Lets a replacement instance keep the packet sequence of another HeroMain; null or any other
    /// hero type is ignored.
    /// </summary>
    public void SetPosTimeStamp(HeroBase hero)
    {
        if (hero != null && hero is HeroMain)
        {
            m_positionTimeStamp = (hero as HeroMain).m_positionTimeStamp;
        }
    }
    public override void SetCamp(int camp)
    {
        base.SetCamp(camp);
        // The camp is also stored in BattleDataCenter so code outside the hero can read the local
        // player's camp.
        BattleDataCenter.singleton.heroMainCamp = camp;
    }

    public override void Init(HeroInitParam param)
    {
        m_gunScope = null;
        m_speedModify = false;
        this.m_modelUnitType = EModelUnitType.FV;
        base.Init(param);
		
		// Both assist heights take the same config value; without a config they keep their current
		// values.
		if(null != this.heroCfg)
		{
			this.m_assistSelectFriendHeight = this.heroCfg.assistSelectTargetHeight;
			this.m_assistSelectEnemyHeight = this.heroCfg.assistSelectTargetHeight;
		}

        // Starts the idle voice timer once initialisation is complete.
        PlayFreeSound();
    }

    protected override void InitManager()
    {
        base.InitManager();

        // 生成出来永远只有默认的武器，以防用到 currentWeaponSO 而不是 defaultWeaponSO
        m_weaponMgr = new SWeaponManagerHeroMain();
        m_im.Register(m_weaponMgr);

        m_coolingTimeMgr = new UnOnlineCheck();
        // The inactivity limit comes from the current world's game rule line.
        m_coolingTimeMgr.Init(global::졶.WorldManager.singleton.GetGameRuleLine().KickOutTime);
        m_im.Register(m_coolingTimeMgr);
    }

    public override void Release(bool cache)
    {
        base.Release(cache);

        // Clearing the static lets a later HeroMain be constructed without the singleton error.
        HeroMain.singleton = null;
        m_assistLine = null;

        // 释放掉可能在延时播放的音效
        RemoveFreeSound();

        // Undoes the binding that net_hero_sit makes when the hero sits.
        AIHeroMgr.BindAIHero2MainPlayer(null);

        Logger.Warning("HeroMain Release");
    }

    #region 派发
    protected override void AddEvent()
    {
        base.AddEvent();

        // Each listener added here must be removed with the same handler in RemoveEvent; the
        // home-zone handler is empty.
        GameDispatcher.AddEventListener<bool>("battle_trigger_in_home_zone", OnHeroMainInHomeZone);
        GameDispatcher.AddEventListener<bool>("battle_trigger_in_born_area", OnHeroMainInBornArea); // 刚出生时处于出生区内 - 运营需要

        GameDispatcher.AddEventListener<int>("UI_BATTLEPARAM_SETTING_HAND_TYPE", FlipMainCamera);

        GameDispatcher.AddEventListener<int, bool>("hero_main_buff_change", OnHeroMainBuffChange);
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();

        GameDispatcher.RemoveEventListener<bool>("battle_trigger_in_home_zone", OnHeroMainInHomeZone);
        GameDispatcher.RemoveEventListener<bool>("battle_trigger_in_born_area", OnHeroMainInBornArea); // 刚出生时处于出生区内 - 运营需要

        GameDispatcher.RemoveEventListener<int>("UI_BATTLEPARAM_SETTING_HAND_TYPE", FlipMainCamera);

        GameDispatcher.RemoveEventListener<int, bool>("hero_main_buff_change", OnHeroMainBuffChange);
    }
    #endregion

    override public void Update()
    {
        base.Update();

        // Everything after base.Update runs only while the hero is selected.
        if (!heroData.heroSelected)
        {
            return;
        }

        if (m_assistSelectEnemy != null)
        {
            m_assistSelectEnemy.Update();
        }

        if (m_assistSelectFriend != null)
        {
            m_assistSelectFriend.Update();
        }

        // 每间隔一定时间，同步一次位置
        m_timeSinceLastSendPos += Time.deltaTime;
        // If the interval were 0.1 s at 60 fps, about every sixth frame would send; the
        // accumulator resets to 0, so any surplus time is dropped.
        if (m_timeSinceLastSendPos >= SGlobalConfig.gameSetting.SendPosInterval)
        {
            m_timeSinceLastSendPos = 0;
            SendPosToServer();
        }

        if (m_lookAtTime > 0)
        {
            m_lookAtTime -= Time.deltaTime;

            LookAtSmooth(m_lookAtPos);
        }

        // The UDP ping is ticked every frame while the hero is selected.
        Singleton<UDPping>.Instance.Update();
    }

    protected void SendPosToServer()
    {
        // No packet goes out while dead or before the model is loaded.
        if (!heroData.alive || modelUnit == null || !modelUnit.modelLoaded)
        {
            return;
        }

        bool bSend = false;
        // Any change in position, rotation or move state forces a send.
        if (m_lastSendPos != modelUnit.position || m_lastSendEulerAngles != modelUnit.eulerAngles || m_lastSendMoveState != moveState)
        {
            bSend = true;

            // 位移判断
            if ((m_lastSendPos.x != modelUnit.position.x || m_lastSendPos.z != modelUnit.position.z) && moveState == MoveActionState.Idle && status.move)
            {
                // Horizontal movement while still marked Idle, with movement allowed by status, is
                // reported as Walk in both the stored state and the packet.
                moveState = MoveActionState.Walk;
            }
        }
        else
        {
            // With nothing changed, a resend happens once 2 seconds of timeSinceLevelLoad have
            // passed; the timer is cleared only by that resend.
            if (m_sendClientPosTimer == -1)
            {
                m_sendClientPosTimer = Time.timeSinceLevelLoad;
            }
            if ((Time.timeSinceLevelLoad - m_sendClientPosTimer) >= 2f)
            {
                bSend = true;

                m_sendClientPosTimer = -1;
            }
        }

        if (bSend)
        {
            Vector3 posNow = modelUnit.position;
            Vector3 eulerAngles = modelUnit.eulerAngles;

            // Stored before sending so the next call compares against exactly what was sent.
            m_lastSendPos = posNow;
            m_lastSendEulerAngles = eulerAngles;
            m_lastSendMoveState = moveState;

            // Positions go out in hundredths as shorts (x 12.345 becomes 1234, because the cast
            // truncates), so only about ±327.67 fits; angles are multiplied by 50 (yaw 90 becomes
            // 4500) and speed by 10 in a byte (5.5 becomes 55).
            tos_fight_move netParam = new tos_fight_move()
            {
                pos = new short[] { (short)(100.0f * posNow.x), (short)(100.0f * posNow.y), (short)(100.0f * posNow.z) },
                angleY = (short)(eulerAngles.y * 50.0f),
                anglePitch = (short)(getViewAngleX() * 50.0f),
                moveState = (byte)moveState,
                clientSpeed = (byte)(modelUnit.heroCtrl.moveSpeed * 10.0f)
            };
            // Post-increment: this packet carries the current number and the next one gets the
            // number after it.
            netParam.time = m_positionTimeStamp++;
            netParam.timeStamp = Time.timeSinceLevelLoad;

            global::졶.WorldManager.Send(netParam);

            // The UDP ping probe only goes out while movement is allowed; the reply is matched in
            // Handle_Actor_Heart by the same sid.
            if (!ForbidMove)
            {
                Singleton<UDPping>.Instance.SendUDP(netParam.sid);
            }
        }
    }

    public override void SetPosNow(Vector3 pos)
    {
        base.SetPosNow(pos);
        // Teleports are reported at once instead of waiting for the next interval.
        SendPosToServer();
    }

    public void LookAt(Vector3 targetVec)
    {
        // Yaw goes onto the hero and pitch onto the camera target's local rotation, both taken
        // from the direction from the camera slot to the target; the turn is instant.
        Vector3 rot = Quaternion.LookRotation((targetVec - CameraManager.singleton.positionSlot).normalized).eulerAngles;

        Vector3 euler = this.eulerAngles;
        Transform lookTran = this.modelUnit.sceneCameraTarget;
        Vector3 localEuler = lookTran.localEulerAngles;

        euler.y = rot.y;
        this.eulerAngles = euler; // 改主角自身，GetOtherTranform也会改就相机的主角部分所以第一改会覆盖第二改的结果
        localEuler.x = rot.x;
        lookTran.localEulerAngles = localEuler;
    }

    public void LookAtSmooth(Vector3 target)
    {
        Vector3 targetVector = target - CameraManager.singleton.positionSlot;
        Quaternion q = Quaternion.LookRotation(targetVector.normalized);
        Vector3 rot = q.eulerAngles;

        Vector3 euler = this.eulerAngles;
        Quaternion lastRot = Quaternion.Euler(euler);

        Transform lookTran = this.modelUnit.sceneCameraTarget;
        Vector3 localEuler = lookTran.localEulerAngles;

        // Each axis turns at most 200 degrees per second; at 60 fps that is about 3.33 degrees a
        // frame, so the 0.3 s window from Proto_Behit covers up to 60 degrees.
        float gap = 200f * Time.deltaTime;

        euler.y = rot.y;
        this.eulerAngles = Quaternion.RotateTowards(lastRot, Quaternion.Euler(euler), gap).eulerAngles;
        localEuler.x = rot.x;
        lookTran.localEulerAngles = Quaternion.RotateTowards(lookTran.localRotation, Quaternion.Euler(localEuler), gap).eulerAngles;
    }

    // ------ 人物移动控制 ------
    float getViewAngleX()
    {
        // Pitch is sent relative to the fixed base pitch of the scene camera.
        return CameraManager.singleton.localAngleSlot.x - SGameSetting.HEROMAIN_SCENECAMERA_ROT_X;
    }

    // 第一视角显示模型
    public override void ShowModelUnitFV()
    {
        // With no first-person model configured, nothing is shown.
        if (modelFV.IsNullOrEmpty())
        {
            return;
        }

        this.unitMgr.ShowModelUnit<HeroModelUnitMain>(modelFV);
    }

    public void GainBattleCameras_FV()
    {
        // Attaches the scene camera, enables the first-person camera and hides the third-person
        // model if one exists.
        this.modelUnit.AttachSceneCamera();
        this.modelUnit.SetFvCamActive(true);

        if (this.modelUnit.heroModelTv != null)
        {
            this.modelUnit.heroModelTv.SetActive(false);
        }
    }

    void OnHeroMainInHomeZone(bool inZone)
    {
    }

    void OnHeroMainInBornArea(bool inZone)
    {
        m_ai_inBornArea = inZone;
    }

    void OnHeroMainBuffChange(int buffId, bool on)
    {
        // While buff 10053 changes, every loaded third-person enemy hero and its current weapon
        // model get banding switched on (value 1) or off (value 0).
        if (buffId == 10053)
        {
            foreach (KeyValuePair<int, HeroBase> item in global::졶.WorldManager.singleton.GetHeroDict())
            {
                HeroOther hero = item.Value as HeroOther;
                if (hero != null)
                {
                    if (hero.modelUnitType == EModelUnitType.TV && hero.isModelLoaded)
                    {
                        if (hero.heroData.camp == BattleDataCenter.singleton.enemyCamp)
                        {
                            hero.modelUnitTV.ShowBanding(on, on ? 1 : 0);
                            hero.weaponMgr.curWeapon.modelUnitMgr.ShowBanding(on, on ? 1 : 0);
                        }
                    }
                }
            }
        }
    }

    public void FlipMainCamera(int hand)
    {
        // The camera is flipped from the stored hand to the new one, and then the new hand becomes
        // the stored value.
        this.fvCamera.FlipMainCamera(hand, this.m_holdHand);
        this.m_holdHand = hand;
    }

    internal override void Handle_Actor_Heart(HeroActParam param)
    {
        base.Handle_Actor_Heart(param);
        // The server's echo of a move closes the UDP ping round trip begun in SendPosToServer.
        if (param.type == 1)
        {
            Singleton<UDPping>.Instance.Receive(param.moveAct.sid);
        }
    }

    public override void PlaySoundFx(string clipName, bool isDie, int groupId = -1, int type = 0, bool isLoop = false)
    {
        base.PlaySoundFx(clipName, isDie, groupId, type, isLoop);

        // Sounds with a positive group restart the idle voice timer; the idle voice itself plays
        // with group 2, so each one schedules the next.
        if (groupId > 0)
        {
            PlayFreeSound();
        }
    }

    void PlayFreeSound()
    {
        // 防止原来有未播的语音，先移除掉
        RemoveFreeSound();

        // A voice is scheduled only for a living hero with at least one configured clip;
        // Random.Range excludes its int maximum, so the index runs from 0 to Length-1.
        if (heroData != null && heroData.alive
            && heroCfg != null && heroCfg.FreeSoundFx != null && heroCfg.FreeSoundFx.Length > 0)
        {
            m_timerFreeSound = TimerManager.SetTimeOut(ConfigMisc.GetInt("free_sound_time_gap"), delegate()
            {
                m_timerFreeSound = 0;

                PlaySoundFx(heroCfg.FreeSoundFx[UnityEngine.Random.Range(0, heroCfg.FreeSoundFx.Length)], false, 2, 0);
            });
        }
    }

    public void RemoveFreeSound()
    {
        // Cancels a pending idle voice and clears the handle so a second call does nothing.
        if (m_timerFreeSound != 0)
        {
            TimerManager.RemoveTimeOut(m_timerFreeSound);
            m_timerFreeSound = 0;
        }
    }

    public override void Proto_Revive(HeroReviveParam param)
    {
        // The revive point is put on the ground before the base class uses it.
        param.pos = global::졶.SceneManager.GetGround(param.pos);

        base.Proto_Revive(param);

        // Proto_Die blocks weapon switching, and revive lifts that block.
        ForbidSwitch = false;

        // Without a model, the model revive, the weapon reset and the heromain_revive event are
        // all skipped.
        if (modelUnit == null)
        {
            return;
        }

        // 复活
        modelUnit.Revive();

        // 如果正在换弹夹需要停止
        weaponMgr.StopReloadAmmo();
        // 停止技能动作
        weaponMgr.StopAni();

        // After reload and skill animations stop, the hero returns to the default weapon and the
        // switch completes immediately.
        weaponMgr.SwitchDefaultWeapon();
        weaponMgr.SwitchWeaponCompleted(); 

        GameDispatcher.Dispatch("heromain_revive");
    }

    public override void Proto_Die(HeroDieParam param)
    {
        base.Proto_Die(param);

        // Death clears the speed-buff flag, weapon state, model state and all buffs before the
        // camera changes.
        m_speedModify = false;

        weaponMgr.Die();

        modelUnit.Die(param.diePos, "dead");

        m_kBM.RemoveAllBuff();

        // The death camera mode is fed deadInfo further down through UpdateForLogic.
        SceneCameraMode_HeroMainDie viewMode = CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainDie>();

        // With no killer, the origin stands in as the killer position for choosing the death
        // animation.
        Vector3 killerVec = (param.killer != null) ? param.killer.position : Vector3.zero;

        // Weapon switching stays blocked until Proto_Revive clears it.
        ForbidSwitch = true;

        BattleCore.DeadPlayerData deadInfo = new BattleCore.DeadPlayerData()
        {
            type = 0,
            pos = param.diePos,
            face = modelUnit.forward,
            killerPos = param.killerPos,
            killer = param.killer,
            model = heroModelCfg.ModelTV,
            isShowModel = true,
            isLoaded = false,
            animation = DeadAniHelper.DeadAnimationType(modelUnit.forward, modelUnit.position, killerVec, param.dieInfo.part == 1
			                                           , status.standOrCrouch),
            deadDisappearTime = 1,
        };

        Logger.Log("main player die pos x={0},y={1},z={2}", param.diePos.x, param.diePos.y, param.diePos.z);
        viewMode.UpdateForLogic(deadInfo);

        CameraManager.singleton.CameraShake.Stop();

        GameDispatcher.Dispatch("heromain_die");

        SoundManager.Instance.PlaySpeechSound("systemSpeed/DeathPlayback", 1, false);
    }

    public override void SwitchReviveCamera(bool isSwitch)
    {
        if (isSwitch)
        {
            modelUnit.SwitchReviveView();
        }
        else
        {
            modelUnit.SwitchFVFromReviveView();
        }
    }

    internal override void net_hero_sit(int param)
    {
        base.net_hero_sit(param);
        // A param of 0 or less gets only the base handling; a positive one binds the AI hero and
        // enables the camera.
        if (param <= 0)
        {
            return;
        }

        AIHeroMgr.BindAIHero2MainPlayer(this);

        if (CameraManager.singleton != null && CameraManager.singleton.camera != null)
        {
            CameraManager.singleton.camera.enabled = true;
        }
    }

    // 我受击
    public override void Proto_Behit(HeroBeHitParam param)
    {
        base.Proto_Behit(param);

        // Sends max life and the life of five body parts to listeners when life data exists.
        if (heroData != null && heroData.lifeInfo != null)
        {
            GameDispatcher.Dispatch("heromain_life_change",
                                    heroData.maxLife,
                                    heroData.lifeInfo[(int)EBodyPart.Head].life,
                                    heroData.lifeInfo[(int)EBodyPart.LeftHand].life,
                                    heroData.lifeInfo[(int)EBodyPart.RightHand].life,
                                    heroData.lifeInfo[(int)EBodyPart.LeftFoot].life,
                                    heroData.lifeInfo[(int)EBodyPart.RightFoot].life);
        }

        // Bullet 1204 makes the view turn toward the attacker's centre for 0.3 s through Update
        // and LookAtSmooth.
        if (param.bulletId == 1204)
        {
            m_lookAtPos = param.attacker.centerPos;

            m_lookAtTime = 0.3f;
        }

        ConfigBulletLine line = ConfigManager.GetConfig<ConfigBullet>().GetLine(param.bulletId);
        // Hits at 0.0, 0.2 and 0.5 s play sounds at 0.0 and 0.5 only; isDie is true once the hero
        // is dead.
        if (!string.IsNullOrEmpty(line.BeHitSoundFx) && Time.realtimeSinceStartup - m_lastBeHitSoundFxTime >= 0.4f)
        {
            PlaySoundFx(line.BeHitSoundFx, !heroData.alive, -1, 3);
            m_lastBeHitSoundFxTime = Time.realtimeSinceStartup;
        }
	}
	
	internal override void Proto_BuffLiftFactorChange(p_life_info[] lifeInfo)
    {
        base.Proto_BuffLiftFactorChange(lifeInfo);
        // The same life event as in Proto_Behit, sent without the null checks.
        GameDispatcher.Dispatch("heromain_life_change",
                                heroData.maxLife,
                                heroData.lifeInfo[(int)EBodyPart.Head].life,
                                heroData.lifeInfo[(int)EBodyPart.LeftHand].life,
                                heroData.lifeInfo[(int)EBodyPart.RightHand].life,
                                heroData.lifeInfo[(int)EBodyPart.LeftFoot].life,
                                heroData.lifeInfo[(int)EBodyPart.RightFoot].life);
    }

    internal override void Proto_UseSkill(toc_fight_use_skill param)
    {
        //真经槽
        if(m_skillMgr != null)
        {
            m_skillMgr.MPUseSkill(param.skill_id, param.pos, param.target);
        }
      
        // For hero 1002, when the skill carries a halo_id, that id is dispatched to listeners.
        if (param.param.ContainsKey("hero_id") && (int)param.param["hero_id"] == 1002 && param.param.ContainsKey("halo_id"))
        {
            GameDispatcher.Dispatch<int>("SkillChangeLingyinSongSign", (int)param.param["halo_id"]);
        }
    }

    internal override void Proto_UseSkillFail(toc_fight_use_skill_fail param)
    {
        //真经槽
        if (m_skillMgr != null)
        {
            m_skillMgr.UseSkillFail(param.skill_id);
        }
    }

    internal override void Proto_ChantSkill(toc_fight_chant_skill param)
    {
        //吟唱技能
        if (m_skillMgr != null)
        {
            m_skillMgr.MPChantSkill(param.skill_id);
        }
    }
	
	public override void Proto_Power(float power)
    {
        base.Proto_Power(power);
        // Passes the new power value on to the UI progress bar.
        GameDispatcher.Dispatch("ui_update_power_progress", power);
    }

	
    public override void DealReflect(HeroBase hero)
    {
        base.DealReflect(hero);

        // Only a reflect skill in its Swinging phase fires a projectile back at the other hero's
        // centre.
        ReflectSkill skill = skillMgr.GetSkill<ReflectSkill>();
        if (skill != null)
        {
            if (skill.action.status == EActionStatus.Swinging)
            {
                skill.FireProjectile(this, hero.centerPos, EUnitViewMode.FV);
            }
        }
    }

    public bool IsReflectSkill()
    {
        // True only while the reflect skill exists and is swinging.
        ReflectSkill skill = skillMgr.GetSkill<ReflectSkill>();
        if (skill != null)
        {
            if (skill.action.status == EActionStatus.Swinging)
            {
                return true;
            }
        }

        return false;
    }

    protected override string modelFV
    {
        get
        {
            if (heroModelCfg == null)
            {
                return string.Empty;
            }

            return heroModelCfg.ModelFV;
        }
    }

    public bool InBornArea
    {
        get { return m_ai_inBornArea; }
    }

    public HeroModelUnitMain modelUnit
    {
        // Null when the current unit is not a HeroModelUnitMain; status dereferences it without a
        // check.
        get { return unitMgr.curUnit as HeroModelUnitMain; }
    }

    public override FVCamera fvCamera
    {
        get
        {
            if (modelUnit == null)
            {
                return null;
            }

            return modelUnit.fvCamera;
        }
    }

    public HeroModelUnitCtrlMain heroCtrl
    {
        get
        {
            if (modelUnit == null)
            {
                return null;
            }
            return modelUnit.heroCtrl;
        }
    }

    public HeroStatusMain status
    {
        get { return modelUnit.status; }
    }

    public SWeaponManagerHeroMain weaponMgr
    {
        get { return m_weaponMgr as SWeaponManagerHeroMain; }
    }


    /// <summary>
    /// Draws a 100-point throw preview from start along dir using the motion's gravity, angle and
    /// range.
    /// </summary>
    public void ShowAssistLine(Vector3 start, Vector3 dir, int motionId)
    {
        if (null == m_assistLine)
        {
            m_assistLine = new GameObject("assistLine").AddComponent<LineRenderer>();
            m_assistLine.SetVertexCount(100);
            m_assistLine.SetWidth(0.1f, 0.1f);
            m_assistLine.transform.SetParent(modelUnit.transform, false);
            m_assistLine.sharedMaterial = ResourceManager.LoadMaterial("mat_assistLine");
        }

        // The direction becomes a velocity of length 4.
        dir.Normalize();
        dir.x *= 4;
        dir.y *= 4;
        dir.z *= 4;

        ConfigMotionParabolaLine line = SGlobalConfig.motionParabola.GetLine(motionId);
        if (line.ThrowAngle != 0)
        {
            // The negative angle around the camera's right axis tilts the throw by ThrowAngle.
            dir = Quaternion.AngleAxis(line.ThrowAngle * -1, CameraManager.singleton.rightCamera) * dir;
        }

        float t = 3;

        // The line covers 3 seconds in 100 samples, so dt is 0.03.
        float dt = t / 100;
        float time = 0;

        Vector3[] positions = new Vector3[100];
        for (int i = 0; i < 100; i++)
        {
            float x = dir.x * time;
            float z = dir.z * time;
            // y = vy·t − g·t²/2; with dir (0,0,4), gravity 9.8 and t = 1, the offset is (0, −4.9,
            // 4).
            float y = dir.y * time - 0.5f * line.Gravity * time * time;

            // Beyond MaxDistance from start, each point repeats the previous one so the line ends
            // there; the first point is always at start.
            if (i > 0 && (x * x + y * y + z * z) >= (line.MaxDistance * line.MaxDistance))
            {
                positions[i] = positions[i - 1];
            }
            else
            {
                positions[i].x = start.x + x;
                positions[i].z = start.z + z;
                positions[i].y = start.y + y;
            }

            time += dt;
        }

        m_assistLine.enabled = true;
        m_assistLine.SetPositions(positions);
    }

    public void HideAssistLine()
    {
        if (null == m_assistLine)
        {
            return;
        }
        m_assistLine.enabled = false;
    }

    public virtual HeroBase AssistSelectEnemy
    {
        get
        {
            // Returns null while dead or when no selector exists.
            if (false == heroData.alive)
            {
                return null;
            }

            if (m_assistSelectEnemy == null)
            {
                return null;
            }

            return m_assistSelectEnemy.select;
        }
    }

    public virtual HeroBase AssistSelectFriend
    {
        get
        {
            if (false == heroData.alive)
            {
                return null;
            }

            if (m_assistSelectFriend == null)
            {
                return null;
            }

            return m_assistSelectFriend.select;
        }
    }

    // 限制标记
    private EptInt forbidMove;
    private EptInt forbidJump;
    private EptInt forbidFire;
    private EptInt forbidSwitch;
    private EptInt forbidLookAround;
    private EptInt forbidLookLeftRight;
    private EptInt forbidLookUpDown;
    private EptInt forbidSkill;

    /// <summary>
    /// Flags written directly through the Forbid* setters.
    /// </summary>
    private bool forbidMoveFlag = false;
    private bool forbidJumpFlag = false;
    private bool forbidFireFlag = false;
    private bool forbidSwitchFlag = false;
    private bool forbidLookAroundFlag = false;
    private bool forbidLookLeftRightFlag = false;
    private bool forbidLookUpDownFlag = false;
    private bool forbidSkill1Flag = false;
    private bool forbidSkill2Flag = false;
    private bool forbidSkill3Flag = false;
    private bool forbidSkill4Flag = false;
    private bool forbidSkill5Flag = false;
    private bool forbidSkill6Flag = false;

    public bool ForbidMove
    {
        // A restriction holds if its flag, its counter or, for most of them, the matching
        // heroProperty limit holds; the setter changes only the flag, so setting false does not
        // clear the counter or the property.
        get { return forbidMoveFlag || forbidMove > 0 || heroProperty.LimitMove > 0; }
        set { forbidMoveFlag = value; }
    }
    public bool ForbidJump
    {
        get { return forbidJumpFlag || forbidJump > 0 || heroProperty.LimitJump > 0; }
        set { forbidJumpFlag = value; }
    }
    public bool ForbidFire
    {
        get { return forbidFireFlag || forbidFire > 0 || heroProperty.LimitFire > 0; }
        set { forbidFireFlag = value; }
    }
    public bool ForbidSwitch
    {
        // Switch and the two look axes have no heroProperty limit, and ForbidSkill6 depends on its
        // flag only.
        get { return forbidSwitchFlag || forbidSwitch > 0; }
        set { forbidSwitchFlag = value; }
    }
    public bool ForbidLookAround
    {
        get { return forbidLookAroundFlag || forbidLookAround > 0 || heroProperty.LimitTurn > 0; }
        set { forbidLookAroundFlag = value; }
    }
    public bool ForbidLookLeftRight
    {
        get { return forbidLookLeftRightFlag || forbidLookLeftRight > 0; }
        set { forbidLookLeftRightFlag = value; }
    }
    public bool ForbidLookUpDown
    {
        get { return forbidLookUpDownFlag || forbidLookUpDown > 0; }
        set { forbidLookUpDownFlag = value; }
    }
    public bool ForbidSkill1
    {
        get { return forbidSkill1Flag || forbidSkill > 0 || heroProperty.LimitSkill > 0; }
        set { forbidSkill1Flag = value; }
    }
    public bool ForbidSkill2
    {
        get { return forbidSkill2Flag || forbidSkill > 0 || heroProperty.LimitSkill > 0; }
        set { forbidSkill2Flag = value; }
    }
    public bool ForbidSkill3
    {
        get { return forbidSkill3Flag || forbidSkill > 0 || heroProperty.LimitSkill > 0; }
        set { forbidSkill3Flag = value; }
    }
    public bool ForbidSkill4
    {
        get { return forbidSkill4Flag || forbidSkill > 0 || heroProperty.LimitSkill > 0; }
        set { forbidSkill4Flag = value; }
    }
    public bool ForbidSkill5
    {
        get { return forbidSkill5Flag || forbidSkill > 0 || heroProperty.LimitSkill > 0; }
        set { forbidSkill5Flag = value; }
    }
    public bool ForbidSkill6
    {
        get { return forbidSkill6Flag; }
        set { forbidSkill6Flag = value; }
    }

    public void AddForbidMove()
    {
        forbidMove++;
    }
    public void DelForbidMove()
    {
        // Extra Del calls are floored at 0, so unbalanced removes cannot turn the counter
        // negative.
        forbidMove = Mathf.Max(forbidMove - 1, 0);
    }
    public void AddForbidJump()
    {
        forbidJump++;
    }
    public void DelForbidJump()
    {
        forbidJump = Mathf.Max(forbidJump - 1, 0);
    }
    public void AddForbidFire()
    {
        forbidFire++;
    }
    public void DelForbidFire()
    {
        forbidFire = Mathf.Max(forbidFire - 1, 0);
    }
    public void AddForbidSwitch()
    {
        forbidSwitch++;
    }
    public void DelForbidSwitch()
    {
        forbidSwitch = Mathf.Max(forbidSwitch - 1, 0);
    }
    public void AddForbidLookAround()
    {
        forbidLookAround++;
    }
    public void DelForbidLookAround()
    {
        forbidLookAround = Mathf.Max(forbidLookAround - 1, 0);
    }
    public void AddForbidSkill()
    {
        forbidSkill++;
    }
    public void DelForbidSkill()
    {
        forbidSkill = Mathf.Max(forbidSkill - 1, 0);
    }
    public void AddForbidLookLeftRight()
    {
        forbidLookLeftRight++;
    }
    public void DelForbidLookLeftRight()
    {
        forbidLookLeftRight = Mathf.Max(forbidLookLeftRight - 1, 0);
    }
    public void AddForbidLookUpDown()
    {
        forbidLookUpDown++;
    }
    public void DelForbidLookUpDown()
    {
        forbidLookUpDown = Mathf.Max(forbidLookUpDown - 1, 0);
    }
    public void SetLastAction(ActionType lastActionType)
    {
        // When no cooling manager exists the call does nothing, and the getters return 0 and
        // ActionType.NONE.
        if (m_coolingTimeMgr != null)
        {
            m_coolingTimeMgr.SetLastActionType(lastActionType);
        }
    }
    public float GetLastActionTime()
    {
        if (m_coolingTimeMgr != null)
        {
            return m_coolingTimeMgr.timeStamp;
        }

        return 0;
    }
    public ActionType GetLastActionType()
    {
        if (m_coolingTimeMgr != null)
        {
            return m_coolingTimeMgr.actionType;
        }

        return ActionType.NONE;
    }

    public float assistSelectFriendHeight
    {
        get { return this.m_assistSelectFriendHeight; }
        set { this.m_assistSelectFriendHeight = value; }
    }
    public float assistSelectEnemyHeight
    {
        get { return this.m_assistSelectEnemyHeight; }
        set { this.m_assistSelectEnemyHeight = value; }
    }

    public override EModelUnitType modelUnitType
    {
        get
        {
            // In third-person view mode the main hero reports TV; otherwise it reports the base
            // type.
            if (null != this.modelUnit && this.modelUnit.InThirdViewMode())
            {
                return EModelUnitType.TV;
            }
            return base.modelUnitType;
        }
    }
}
