/*
 * Flies the hero to a target hero, then holds it in the air for mSuspendTime seconds before it
 * drops and the cooldown shows. mFlyState goes from None to Flying in MPUseSkill or OPUseSkill,
 * then to Suspend in OnFlyToTargetDone. It returns to None when UpdateSwing's timer runs out, or
 * in OnBreaked for the main hero. The local main hero gets a GuardianAngelSkillUI countdown and
 * gravity changes, while other heroes show the fxTuoWei and fxFeiXiang effects found on their
 * model. The "mainplayer_freeze_pos" event sets isfvhide, which pauses the countdown and blocks
 * recasting through CastRuningSkill.
 */
using UnityEngine;

public class GuardianAngelSkill : SkillBase
{
    public const float MinDistance = 5;
    public const float MaxDistance = 30;

    const string EFFECT_TUOWEI = "tuowei";
    const string EFFECT_FEIXIANG = "feixiang";

    private enum FlyState
    {
        None,
        Flying,
        Suspend
    }

    /// <summary>
    /// Hover length in seconds, counted in UpdateSwing with Time.deltaTime.
    /// </summary>
    private float mSuspendTime = 8f;
    private float mLeftCdPercent = 1f;

    /// <summary>
    /// Reciprocal of the hover time, used as the countdown UI's lerp-back rate.
    /// </summary>
    float mRefreshSkillCD;
    float mSuspendTimer;

    HeroMainAngel mHero;
    /// <summary>
    /// Level time of the last local use that had a target; -1 until then.
    /// </summary>
    float mCondition = -1f;
    GuardianAngelSkillUI AngelSkillUI;
    FlyState mFlyState = FlyState.None;
    /// <summary>
    /// Last value received from "mainplayer_freeze_pos".
    /// </summary>
    bool isfvhide;
    Transform fxTuoWei;
    Transform fxFeiXiang;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        if (hero.isHeroMain)
        {
            mHero = hero as HeroMainAngel;
            AngelSkillUI = new GuardianAngelSkillUI();
            AngelSkillUI.Init("UI/SkillUI/GuardianAngelSkillUI");
            // With mSuspendTime 8 this gives 1 / 8 = 0.125; OnBreaked later uses 100 times this
            // rate (12.5).
            mRefreshSkillCD = 1 / mSuspendTime;
            AngelSkillUI.SetTargetValue(mLeftCdPercent);
            AngelSkillUI.SetLerpRateBack(mRefreshSkillCD);
        }
        else
        {
            //非自己的英雄直接初始化
            if (hero.weaponMgr.curWeapon == null)
            {
                return;
            }
            // Effect lookup waits until the current weapon model has loaded; otherwise InitSkill
            // is registered to call InitEffect later.
            if (hero.weaponMgr.curWeapon.modelUnitMgr.modelLoaded)
            {
                InitEffect();
            }
            else
            {
                m_hero.weaponMgr.curWeapon.modelUnitMgr.AddResLoadedCallBack(InitSkill);
            }
        }
    }

    public override void Release()
    {
        base.Release();
        if (AngelSkillUI != null)
        {
            AngelSkillUI.Release();
        }
    }

    private void InitEffect()
    {
        // Both names come from StringEx.ExGetCampEffect, so the searched child name depends on the
        // hero's camp.
        string tuoweiName = StringEx.ExGetCampEffect(EFFECT_TUOWEI, m_hero);
        fxTuoWei = ExtendFuncHelper.Find2(heroModelUnit.transform, tuoweiName, true);
        // If either effect is missing, the error is logged and the method stops, so no effect
        // state is applied.
        if (fxTuoWei == null)
        {
            Logger.Error("GuardianAngelSkill InitEffectTV Error! Can't find Effect:" + tuoweiName);
            return;
        }
        var feixiangName = StringEx.ExGetCampEffect(EFFECT_FEIXIANG, m_hero);
        fxFeiXiang = ExtendFuncHelper.Find2(heroModelUnit.transform, feixiangName, true);
        if (fxFeiXiang == null)
        {
            Logger.Error("GuardianAngelSkill InitEffectTV Error! Can't find Effect:" + feixiangName);
            return;
        }

        // For a living hero, the effects catch up with a flight already in progress: fxTuoWei is
        // on while Flying and fxFeiXiang is on while Suspend.
        if (!m_hero.heroData.alive)
        {
            return;
        }
        if (mFlyState == FlyState.Flying)
        {
            SEffectManager.PlayEffect(fxTuoWei, true);
            SEffectManager.PlayEffect(fxFeiXiang, false);
        }
        else if (mFlyState == FlyState.Suspend)
        {
            SEffectManager.PlayEffect(fxTuoWei, false);
            SEffectManager.PlayEffect(fxFeiXiang, true);
        }

    }

    protected override void AddOrRemoveEvent(bool isAddorRemove)
    {
        // The same call subscribes or unsubscribes depending on isAddorRemove.
        GameDispatcher.AddOrRemoveEventListener<bool>("mainplayer_freeze_pos", DelfIsfvhide, isAddorRemove);
    }

    public override void Update()
    {
        base.Update();
        // The countdown UI is ticked only for the FV hero and only while it is shown.
        if (m_hero.isFV && AngelSkillUI != null && AngelSkillUI.isShow)
        {
            AngelSkillUI.Update();
        }
    }

    /// <summary>
    /// 初始化技能
    /// </summary>
    private void InitSkill(WeaponModelUnit wModelUnitMgr)
    {
        // The load callback can arrive after Release, and then it does nothing.
        if (released)
        {
            return;
        }
        // FV heroes use the countdown UI instead of the model effects.
        if (!m_hero.isFV)
        {
            InitEffect();
        }
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        // A cast needs a selected friend. The friend's id replaces any passed target as the single
        // target; with no friend, nothing is cast.
        if (mHero.AssistSelectFriend != null)
        {
            target = new int[1] { m_heroMain.AssistSelectFriend.id };
            base.CastSkill(target, param);
        }
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        // Flight starts only when the first id resolves to a hero, but the use time is recorded
        // whenever at least one id is given.
        if (target_ids != null && target_ids.Length > 0)
        {
            HeroBase actor = global::졶.WorldManager.singleton.GetHero(target_ids[0]);
            if (actor != null)
            {
                // The local flight goes through the main-angel controller; OnFlyToTargetDone later
                // moves the state to Suspend.
                mFlyState = FlyState.Flying;
                (m_hero.modelUnit.heroCtrl as HeroModelUnitCtrlMainAngel).angelFlyCtrl.FlyToTarget(actor.centerPos);
            }
            //设置CD
            mCondition = Time.timeSinceLevelLoad;
        }
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
        if (target_ids == null || target_ids.Length <= 0)
        {
            return;
        }

        var actor = global::졶.WorldManager.singleton.GetHero(target_ids[0]);
        if (actor == null)
        {
            return;
        }

        mFlyState = FlyState.Flying;
        // The controller type depends on whether this other hero is viewed as FV, but both fly to
        // the target's centre.
        if (m_hero.isFV)
        {
            (m_hero.modelUnit.heroCtrl as HeroModelUnitCtrlOtherFVAngel).angelFlyCtrl.FlyToTarget(actor.centerPos);
        }
        else
        {
            (m_hero.modelUnit.heroCtrl as HeroModelUnitCtrlOtherAngel).angelFlyCtrl.FlyToTarget(actor.centerPos);
        }
        // Other heroes switch on the flight effect pair at once: fxTuoWei on and fxFeiXiang off.
        SEffectManager.PlayEffect(fxTuoWei, true);
        SEffectManager.PlayEffect(fxFeiXiang, false);
    }
    private void DelfIsfvhide(bool hide)
    {
        isfvhide = hide;
        // While the FV hero is frozen during any flight state, the countdown rate is set to 0,
        // which stops its refill. Otherwise the 0.125 rate is restored.
        if (hide && m_hero.isFV)
        {
            if (mFlyState != FlyState.None)
            {
                AngelSkillUI.SetLerpRateBack(0);
            }
        }
        else
        {
            if (mFlyState != FlyState.None && AngelSkillUI != null)
            {
                AngelSkillUI.SetLerpRateBack(mRefreshSkillCD);
            }
        }
    }
    /// <summary>
    /// Counts hover time only for an FV hero that is not frozen and is in Suspend. At 8 seconds it
    /// plays "JumpEnd", restores config gravity for the main hero, re-shows the icon and cooldown,
    /// hides the UI and moves the action to BackSwinging. At about 60 frames per second that takes
    /// roughly 480 frames.
    /// </summary>
    protected override void UpdateSwing()
    {
        if (!m_hero.isFV)
        {
            return;
        }
        if (isfvhide)
        {
            return; //第一视觉角色不显示倒计时
        }
        if (mFlyState == FlyState.Flying)
        {
            return; //飞行中不显示倒计时
        }
        if (mFlyState == FlyState.Suspend)
        {
            mSuspendTimer += Time.deltaTime;
            if (mSuspendTimer >= mSuspendTime)
            {
                heroModelUnit.aniCtrl.Play("JumpEnd");
                mSuspendTimer = 0;

                mFlyState = FlyState.None;
                if (m_hero.isHeroMain)
                {
                    heroModelUnitMain.gravity.SetGravity(m_hero.heroCfg.Gravity);
                }
                GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", m_skillid, SkillInfo.SkillIcon);
                GameDispatcher.Dispatch<int, bool>("ui_show_skill_cd", m_skillid, true);//技能CD
                if (AngelSkillUI != null) AngelSkillUI.Show(false);
                action.status =  EActionStatus.BackSwinging;
            }
        }

    }

    public void OnFlyToTargetDone()
    {
        // A completion that arrives after the action has left Swinging, for example after a break,
        // is ignored.
        if (action.status != EActionStatus.Swinging)
        {
            return;
        }

        mFlyState = FlyState.Suspend;

        if (m_hero.isHeroMain)
        {
            // A tiny downward speed and zero gravity keep the main hero hovering, and clearing the
            // air move direction stops drift.
            heroModelUnitMain.gravity.SetSpeed(-0.001f);
            heroModelUnitMain.gravity.SetGravity(0);
            heroModelUnitCtrlMain.SetTmpAutoMoveDirOnAir(Vector3.zero);
        }

        mSuspendTimer = 0;

        // The FV hero sees the countdown start from full; for other heroes the hover effect starts
        // only if their model has loaded.
        if (m_hero.isFV && AngelSkillUI != null)
        {
            AngelSkillUI.SetLerpRateBack(mRefreshSkillCD);
            AngelSkillUI.Init(1f, 0);
            AngelSkillUI.Show(true);
        }
        else if (heroModelUnit.modelLoaded)
        {
            SEffectManager.PlayEffect(fxTuoWei, false);
            SEffectManager.PlayEffect(fxFeiXiang, true);
        }

    }

    public override void OnDead()
    {
        base.OnDead();
        // Death hides the countdown for the FV hero.
        if (m_hero.isFV && AngelSkillUI != null) AngelSkillUI.Show(false);
    }

    protected override void OnEnded()
    {
        base.OnEnded();

        if (m_hero.isHeroMain)
        {
            // Ending restores normal flight physics for the main hero and re-shows the icon and
            // cooldown. It also sends "mainplayer_fly_end".
            heroModelUnitCtrlMain.SetTmpAutoMoveDirOnAir(Vector3.zero);
            heroModelUnitMain.gravity.SetGravity(m_hero.heroCfg.Gravity);
            GameDispatcher.Dispatch<int, string>("ui_update_skill_icon", m_skillid, SkillInfo.SkillIcon);
            GameDispatcher.Dispatch<int, bool>("ui_show_skill_cd", m_skillid, true);//技能CD
            GameDispatcher.Dispatch("mainplayer_fly_end");
        }
        else if (!m_hero.isFV) //非自己、非主角
        {
            // Other non-FV heroes switch both effects off.
            SEffectManager.PlayEffect(fxTuoWei, false);
            SEffectManager.PlayEffect(fxFeiXiang, false);
        }
    }

    protected override void OnBreaked()
    {
        base.OnBreaked();
        // Setting status to None after the base break lets SSkillManager.CastSkill treat the skill
        // as idle again.
        action.status = EActionStatus.None;
        if (m_hero.isHeroMain)
        {
            heroModelUnitCtrlMain.SetSpeed(-0.001f);
            heroModelUnitCtrlMain.SetTmpAutoMoveDirOnAir(Vector3.zero);
            heroModelUnitMain.gravity.SetGravity(m_hero.heroCfg.Gravity);
            heroModelUnitMain.aniCtrl.Play("JumpEnd");
            // A break during the hover drains the bar toward 0 at 100 times the normal rate.
            if (mFlyState == FlyState.Suspend)
            {
                AngelSkillUI.SetLerpRateBack(mRefreshSkillCD * 100);
                AngelSkillUI.SetTargetValue(0f);
            }
            mFlyState = FlyState.None;
            isfvhide = false;
        }
    }

    public override void CastRuningSkill()
    {
        // A recast is ignored while frozen or still flying. During Suspend with a selected friend,
        // it breaks the current skill and casts again, so the hero flies on to that friend.
        if (isfvhide || mFlyState == FlyState.Flying)
        {
            return;
        }
        if (mHero.AssistSelectFriend != null)
        {
            BreakSkill();
            CastSkill(null);
        }
    }

    public bool isSuspend
    {
        get { return mFlyState == FlyState.Suspend; }
    }
}
