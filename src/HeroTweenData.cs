/*
 * Holds one movement or camera step, filled from a HeroActParam by fill. It keeps that parameter
 * so the proto getters can return the fire, reload, weapon motion, skill cancel, weapon switch or
 * motion messages it carries. tweenTime is shortened by speedUpFactor.
 */
using UnityEngine;

public class HeroTweenData
{
    /// <summary>
    /// Copied from act.type by fill, and included in the error logged for a missing position.
    /// </summary>
    public int type;

    /// <summary>
    /// 步能修改位置的值
    /// </summary>
    public Vector3 pos;
    /// <summary>
    /// 步能修改相机水平朝向的值
    /// </summary>
    public float angleY;
    /// <summary>
    /// 步能修改相机俯仰角的值
    /// </summary>
    public float anglePitch;
    /// <summary>
    /// 相机俯仰角速度
    /// </summary>
    public float maxSpeed;
    /// <summary>
    /// 每帧步数
    /// </summary>
    public float clientSpeed;
    /// <summary>
    /// 步数
    /// </summary>
    public int index;
    /// <summary>
    /// 是否可动作覆盖（用来决定当前动作是否可以被取消）（暂时是否可以移动）
    /// </summary>
    public bool canBreak;
    /// <summary>
    /// 动作状态
    /// </summary>
    public MoveActionState moveState;

    /// <summary>
    /// 为在地面上
    /// </summary>
    public bool fakeJumpGroundData;

    /// <summary>
    /// 缓动的时间（s）
    /// </summary>
    float _tweenTime;

    public float tweenTime
    {
        get
        {
            // Positive times are divided by speedUpFactor; zero or negative values are returned
            // unchanged. For example, 0.2 with a factor of 2 gives 0.1.
            return _tweenTime > 0 ? _tweenTime / speedUpFactor : _tweenTime;
        }
        set
        {
            _tweenTime = value;
        }
    }

    public Vector3 cameraRot = Vector3.zero;

    /// <summary>
    /// The default of 1 leaves tweenTime as stored.
    /// </summary>
    public float speedUpFactor = 1;

    /// <summary>
    /// 无缓动 直接跳到目标点
    /// </summary>
    public bool noTween = false;

    public override string ToString()
    {
        // The value labelled "time" is the step index.
        return " moveState = " + moveState + " canBreak = " + canBreak + " time = " + index;
    }

    /// <summary>
    /// 当是特殊 tween 时 存储特殊动作的协议
    /// </summary>
    HeroActParam heroActParam;
    internal void fill(HeroActParam act)
    {
        heroActParam = act;
        type = act.type;
        cameraRot = act.camRot;
        angleY = act.yaw;
        anglePitch = act.pitch;
        moveState = act.moveState;
        index = act.index;
        canBreak = false;
        // Only Walk steps are marked as not breakable.
        if (act.moveState != MoveActionState.Walk)
            canBreak = true;  //其它都打断
        noTween = act.noTween;

        // pos is replaced only when a tween is wanted and the position is non-zero. A zero
        // position with tweening logs an error and keeps the previous pos. With noTween set, pos
        // is left as it was.
        if (act.pos != Vector3.zero && !noTween)
        {
            pos = act.pos;
        }
        else if (act.pos == Vector3.zero && !noTween)
        {
            Logger.Error("TweenPos is null, type " + type);
        }
    }

    /// <summary>
    /// Each proto getter reads the stored HeroActParam, so fill must have run first; otherwise
    /// reading it throws a NullReferenceException.
    /// </summary>
    internal toc_fight_fire fireProto
    {
        get
        {
            return heroActParam.fireAct;
        }
    }

    internal toc_fight_reload relodProto
    {
        get
        {
            return heroActParam.reloadAct;
        }
    }

    internal toc_fight_weapon_motion weaponMotionProto
    {
        get
        {
            return heroActParam.motionAct;
        }
    }

    internal toc_fight_cancel_skill cancelSkillProto
    {
        get
        {
            return heroActParam.cancelSkillAct;
        }
    }

    internal toc_fight_switch_weapon switchWeaponProto
    {
        get
        {
            return heroActParam.switchWeaponAct;
        }
    }

    internal toc_fight_add_motion addMotionProto
    {
        get
        {
            return heroActParam.addMotionAct;
        }
    }

    internal toc_fight_del_motion delMotionProto
    {
        get
        {
            return heroActParam.delMotionAct;
        }
    }
}
