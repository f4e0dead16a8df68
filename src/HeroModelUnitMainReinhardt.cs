/*
 * Main-hero model unit that builds the shield-aware third-person model and forwards shield calls
 * to it. Jump phases go to that model in third-person view, and to this unit's own first-person
 * animations otherwise. Each Update derives the move direction from the position change against
 * the facing, then eases the forward/back and left/right blend values toward that target.
 */
using UnityEngine;

public class HeroModelUnitMainReinhardt : HeroModelUnitMain
{
    /// <summary>
    /// tv模型
    /// </summary>
    private HeroModelTvReinhardt m_heroModelTV;

    #region 运动动画
    private float m_curDirForwardBack = 0;
    private float m_curDirLeftRight = 0;
    private float m_tarDirForwardBack = 0;
    private float m_tarDirLeftRight = 0;

    #endregion

    /// <summary>
    /// 实例化模型管理器
    /// </summary>
    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
        CreateTVModel();
    }

    /// <summary>
    /// Called from InitMgr; until then the shield forwards below do nothing because m_heroModelTV
    /// is still null.
    /// </summary>
    protected override void CreateTVModel()
    {
        m_heroModelTV = new HeroModelTvReinhardt();
        m_heroModelTV.Init(hero.heroModelCfg.ModelTV, hero);
        m_tvModel = m_heroModelTV;
    }

    public void ShowShield(bool isShow)
    {
        if (m_heroModelTV != null)
            m_heroModelTV.ShowShield(isShow);
    }

    public void SetShieldLevel(int level)
    {
        if (m_heroModelTV != null)
            m_heroModelTV.SetShieldLevel(level);
    }

    public void ShowBreakShield()
    {
        if (m_heroModelTV != null)
            m_heroModelTV.ShowBreakShield();
    }

    public override void Jump()
    {
        hero.PlaySoundFx(hero.heroCfg.JumpSoundFx, false, -1, 1);
        // The jump sound plays in every view, but the first-person start animation is skipped
        // while reloading.
        if (viewMode == EUnitViewMode.FV && !m_status.reloadWeapon)
            aniCtrl.PlayAni("jumpStart");
        if (InThirdViewMode())
            m_heroModelTV.Jump();
    }

    public override void Die(Vector3 diePos, string aniName = null)
    {
        base.Die(diePos, aniName);
        aniCtrl.PlayAni("stopAttack");
    }

    public override void JumpAtTopPoint()
    {
        if (InThirdViewMode())
            m_heroModelTV.JumpAtTopPoint();
        else
            aniCtrl.PlayAni("jumpEnd");
    }

    public override void JumpFinished()
    {
        if (InThirdViewMode())
            m_heroModelTV.JumpFinished();
        else
            aniCtrl.PlayAni("jumpHuanchong");
    }


    public override void Update()
    {
        // Inactive or unloaded units skip all per-frame work, including the base update.
        if (gameObject == null || !active)
            return;
        base.Update();
        PlayMoveOrStandAni(position, m_lastPos);
        UpdateDirAni();
    }

    /// <summary>
    /// 播放移动/站立动画状态机
    /// </summary>
    /// <param name="targetPos">本帧目标位置</param>
    /// <param name="prePos">上一帧位置</param>
    public void PlayMoveOrStandAni(Vector3 targetPos, Vector3 prePos)
    {
        //2d表示在xz平面
        Vector2 ppos2 = new Vector2(prePos.x, prePos.z);
        Vector2 cpos2 = new Vector2(targetPos.x, targetPos.z);

        //当前帧位置-上一帧位置，得到本帧移动向量
        Vector2 moveDir = cpos2 - ppos2;
        Vector3 forward = transform.forward;
        Vector3 right = transform.right;

        int forwardBack = 0;
        //计算物体的“前向”和移动的点乘得到移动的距离x，y，z
        float temp = forward.x * moveDir.x + forward.z * moveDir.y;
        if (temp > 0.01f)
            forwardBack = 1;
        else if (temp < -0.01f)
            forwardBack = -1;
        //计算物体的“右向”和移动的点乘得到移动的距离，，，
        int leftRight = 0;
        temp = right.x * moveDir.x + right.z * moveDir.y;
        if (temp > 0.01f)
            leftRight = 1;
        else if (temp < -0.01f)
            leftRight = -1;

        m_tarDirForwardBack = (float)forwardBack;
        m_tarDirLeftRight = (float)leftRight;

        //判断是否为移动的动画状态
        bool isMove = forwardBack != 0 || leftRight != 0;
        PlayMoveAni(isMove);
    }


    //进入移动动画状态机
    private void PlayMoveAni(bool isMove)
    {
        aniCtrl.PlayAni("move", isMove);
    }

    private void UpdateDirAni()
    {
        // The early return needs both values to equal their targets exactly; otherwise both are
        // sent to the animator again.
        if (m_curDirForwardBack == m_tarDirForwardBack &&
            m_curDirLeftRight == m_tarDirLeftRight)
            return;

        // Each frame moves the current values by the fraction rate of the remaining gap, and
        // Mathf.Lerp clamps rate to 1. For example, going from 0 toward 1 with rate 0.2 gives 0.2,
        // then 0.36.
        float rate = SConstValue.RATE_LERP * Time.deltaTime;
        float x = Mathf.Lerp(m_curDirForwardBack, m_tarDirForwardBack, rate);
        float y = Mathf.Lerp(m_curDirLeftRight, m_tarDirLeftRight, rate);

        aniCtrl.PlayAni("dirForwardBack", x);
        aniCtrl.PlayAni("dirLeftRight", y);
        m_curDirForwardBack = x;
        m_curDirLeftRight = y;
    }
}
