/*
 * Tracks one skill or bullet action through its cast, swing and back-swing phases and decides
 * whether other inputs may interrupt it or run beside it. ActionComp holds the phase timers and
 * the input codes bound to the action, and each call to UpdateStatus advances the phase using
 * frame time. ActionRule reads the owner's current phase to choose which break or parallel list to
 * test. The config passed to the constructor supplies both the phase lengths and those rule lists,
 * and ActionCode names the input codes that the lists and AddActionCode use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum EActionStatus
{
    None = 0,
    Casting,
    Swinging,
    BackSwinging
}

public class ActionCode
{
    /// <summary>
    /// Codes that count as reload; the list holds only R.
    /// </summary>
    public static List<string> Codes_R = new List<string>() { R };//换弹
    public const string None = "None";
    public const string Shift = "Shift";
    public const string E = "E";
    public const string Q = "Q";
    public const string LMB = "LMB"; //鼠标左键
    public const string RMB = "RMB";  //鼠标右键
    public const string Space= "Space";  //键盘空格键
    public const string V = "V";
    public const string R = "R";
}

public class ActionComp
{
    /// <summary>
    /// 时间计时器
    /// </summary>
    public float castTimer;
    public float swingTimer;
    public float backSwingTimer;
    /// <summary>
    /// 动作键
    /// 目前的操作为[技能]启动类型动作，也就是有TDSSKillInfo配置模板的Model操作
    /// </summary>
    public int mouseBtnId = -1;
    /// <summary>
    /// Keyboard key set by AddActionCode. mouseBtnId stays -1 unless LMB (0) or RMB (1) is added,
    /// and if several keyboard codes are added the last one wins.
    /// </summary>
    public KeyCode keyCode;

    /// <summary>
    /// Every code passed to AddActionCode, in order, including duplicates and codes with no key
    /// mapping. CheckCode matches incoming codes against this list.
    /// </summary>
    public List<string> actionCodes = new List<string>();

    /// <summary>
    /// Starts at None, so UpdateStatus does nothing until a caller sets another phase through the
    /// public status setter.
    /// </summary>
    private EActionStatus mState;
    private float mCastTime;
    private float mSwingTime;
    private float mBackSwingTime;
    private ActionRule mActionRule;
    /// <summary>
    /// Phase lengths are copied once here, and the rule object keeps the break and parallel arrays
    /// from the same config.
    /// </summary>
    public ActionComp(TDSSKillInfo cfg)
    {
        mActionRule = new ActionRule(this, cfg);
        mCastTime = cfg.CastTime;
        mSwingTime = cfg.SwingTime;
        mBackSwingTime = cfg.BackSwingTime;
    }

    /// <summary>
    /// Same as the skill constructor, but ActionRule gives bullet configs a single parallel list
    /// for all three phases.
    /// </summary>
    public ActionComp(ConfigBulletLine cfg)
    {
        mActionRule = new ActionRule(this, cfg);
        mCastTime = cfg.CastTime;
        mSwingTime = cfg.SwingTime;
        mBackSwingTime = cfg.BackSwingTime;
    }

    public EActionStatus status
    {
        set
        {
            mState = value;
        }
        get
        {
            return mState;
        }
    }

    /// <summary>
    /// 更新动作执行状态
    /// </summary>
    public void UpdateStatus()
    {
        // Advances at most one phase per call because of the else-if chain. A timer must pass its
        // limit strictly: with a cast time of 0.5 and frames of 0.2, castTimer reads 0.2, 0.4 and
        // then 0.6, and only the third call moves to Swinging. Timers are not zeroed on a
        // transition, so leftover time is not carried into the next phase and only Reset clears
        // them.
        if(status == EActionStatus.None)
        {
            return;
        }

        if(status == EActionStatus.Casting)
        {
            castTimer += Time.deltaTime;
            if(castTimer > mCastTime)
            {
                this.status = EActionStatus.Swinging;
            }
        }
        else if(status == EActionStatus.Swinging)
        {
            // A negative swing time keeps the action in Swinging with no timer running, until
            // Reset or an outside status change.
            if(mSwingTime >= 0)
            {
                swingTimer += Time.deltaTime;
                if (swingTimer > mSwingTime)
                {
                    status = EActionStatus.BackSwinging;
                }
            }
        }
        else if(status == EActionStatus.BackSwinging)
        {
            backSwingTimer += Time.deltaTime;
            if(backSwingTimer > mBackSwingTime)
            {
                this.status = EActionStatus.None;
            }
        }
    }

    /// <summary>
    /// True in any phase other than None, including a Swinging phase held open by a negative swing
    /// time.
    /// </summary>
    public bool IsRuning()
    {
        return status != EActionStatus.None;
    }

    /// <summary>
    /// Needed before the action is restarted, because UpdateStatus never zeroes the timers itself.
    /// </summary>
    public void Reset()
    {
        this.status = EActionStatus.None;
        castTimer = 0;
        swingTimer = 0;
        backSwingTimer = 0;
    }

    public void AddActionCode(string val)
    {
        // None, V and any unknown code change neither keyCode nor mouseBtnId, but they are still
        // recorded below.
        switch(val)
        {
            case ActionCode.Shift:
                keyCode = KeyCode.LeftShift;
                break;
            case ActionCode.E:
                keyCode = KeyCode.E;
                break;
            case ActionCode.Q:
                keyCode = KeyCode.Q;
                break;
            case ActionCode.LMB:
                this.mouseBtnId = 0;
                break;
            case ActionCode.RMB:
                this.mouseBtnId = 1;
                break;
            case ActionCode.Space:
                keyCode = KeyCode.Space;
                break;
            case ActionCode.R:
                keyCode = KeyCode.R;
                break;
        }

        this.actionCodes.Add(val);
    }

    /// <summary>
    ///  检测动作是否可以打断或者并行
    /// </summary>
    /// <param name="actionCodes"></param>
    /// <returns></returns>
    public bool CanParallelOrBreak(List<string> actionCodes)
    {
        // An incoming code that is one of this action's own codes is always allowed, whatever the
        // phase.
        if(this.CheckCode(actionCodes))
        {
            return true;
        }
        return mActionRule.CanParallelOrBreak(actionCodes);
    }

    /// <summary>
    /// 检测动作是否可以并行
    /// </summary>
    /// <param name="actoinCodes"></param>
    /// <returns></returns>
    public bool CanParallel(List<string> actoinCodes)
    {
        if (this.CheckCode(actoinCodes))
        {
            return true;
        }
        return mActionRule.CanParallel(actoinCodes);
    }

    /// <summary>
    /// True when any incoming code is in this action's own list; false for an empty input list.
    /// </summary>
    bool CheckCode(List<string> actionCodes)
    {
        for(int i =0,count = actionCodes.Count; i < count;i ++)
        {
            if(this.actionCodes.IndexOf(actionCodes[i]) != -1)
            {
                return true;
            }
        }
        return false;
    }

}

/// <summary>
/// Holds the break and parallel code lists for each phase and checks incoming codes against the
/// list for the owning action's current phase.
/// </summary>
public class ActionRule
{
    /// <summary>
    /// 前摇中断
    /// </summary>
    string[] mCastBreak;
    /// <summary>
    /// 攻击中断
    /// </summary>
    string[] mSwingBreak;
    /// <summary>
    /// 后摇中断
    /// </summary>
    string[] mBackSwingBreak;
    /// <summary>
    /// 前摇并行
    /// </summary>
    string[] mCastParallel;
    /// <summary>
    /// 攻击并行
    /// </summary>
    string[] mSwingParallel;
    /// <summary>
    /// 后摇并行
    /// </summary>
    string[] mBackSwingParallel;
    public ActionComp action;
    public ActionRule(ActionComp action,TDSSKillInfo ruleCfg)
    {
        this.action = action;
        mCastBreak = ruleCfg.CastBreak;
        mSwingBreak = ruleCfg.SwingBreak;
        mBackSwingBreak = ruleCfg.BackSwingBreak;
        mCastParallel = ruleCfg.CastParallel;
        mSwingParallel = ruleCfg.SwingParallel;
        mBackSwingParallel = ruleCfg.BackSwingParallel;
    }

    public ActionRule(ActionComp action, ConfigBulletLine ruleCfg)
    {
        this.action = action;
        mCastBreak = ruleCfg.CastBreak;
        mSwingBreak = ruleCfg.SwingBreak;
        mBackSwingBreak = ruleCfg.BackSwingBreak;
        // Bullet configs have one parallel list, so the same array serves cast, swing and
        // back-swing.
        mCastParallel = ruleCfg.RarallelRule;
        mSwingParallel = ruleCfg.RarallelRule;
        mBackSwingParallel = ruleCfg.RarallelRule;
    }

    /// <summary>
    /// 检测
    /// </summary>
    /// <param name="actionCodes"></param>
    /// <returns></returns>
    public bool CanParallelOrBreak(List<string> actionCodes)
    {
        // Allowed when the codes may run alongside the current phase or may interrupt it; the
        // parallel test runs first.
        return CanParallel(actionCodes) || this.Check(actionCodes);
    }

    public bool CanParallel(List<string> actionCodes)
    {
        if (action.status == EActionStatus.Casting)
        {
            return this.Check(mCastParallel, actionCodes);
        }
        else if (action.status == EActionStatus.Swinging)
        {
            return this.Check(mSwingParallel, actionCodes);
        }
        else if (action.status == EActionStatus.BackSwinging)
        {
            return this.Check(mBackSwingParallel, actionCodes);
        }
        // Reached only in None, where nothing is running that could block the input.
        return true;
    }

    bool Check(List<string> actionCodes)
    {
        if (action.status == EActionStatus.Casting)
        {
            return this.Check(mCastBreak, actionCodes);
        }
        else if (action.status == EActionStatus.Swinging)
        {
            return this.Check(mSwingBreak, actionCodes);
        }
        else if (action.status == EActionStatus.BackSwinging)
        {
            return this.Check(mBackSwingBreak, actionCodes);
        }
        return true;
    }

    /// <summary>
    /// Returns true on the first incoming code found in the rule array. With no match it logs both
    /// lists, each joined without separators, when logging is on.
    /// </summary>
    bool Check(string[] rune , List<string> actionCodes)
    {
        for(int i =0,count = actionCodes.Count; i < count; i ++)
        {
            string code = actionCodes[i];
            if (rune.IndexOf(code) != -1)
            {
                return true;
            }
        }
        if(Logger.IsShowLog)
        {
            Logger.Log("CheckRule rune = {0} , actionCodes = {1}", string.Concat(rune), string.Concat(actionCodes.ToArray()));
        }
        return false;
    }

}
