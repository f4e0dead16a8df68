/*
 * The main-hero variant for this character. It owns a ClimbSkill and passes it every controller
 * collision hit and every frame update. Its first-person model is shown with the
 * HeroModelUnitMainLucio unit type.
 */
using UnityEngine;

/// <summary>
/// 路西奥主角
/// </summary>
public class HeroMainLucio : HeroMain, IControllerColliderHit
{
    private ClimbSkill climbSkill;

    public override void Init(HeroInitParam param)
    {
        //实例化跳转技能
        climbSkill = new ClimbSkill(this);

        base.Init(param);
    }

    public override void ShowModelUnitFV()
    {
        // With no first-person model name, nothing is shown.
        if (modelFV.IsNullOrEmpty())
        {
            return;
        }

        unitMgr.ShowModelUnit<HeroModelUnitMainLucio>(modelFV);
    }

    #region Unity相关事件

    /// <summary>
    /// 控制器碰撞检测触发
    /// </summary>
    /// <param name="hit"></param>
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Unity calls this when the CharacterController touches a collider while moving; the hit
        // is passed straight to the climb logic.
        climbSkill.OnControllerColliderHit(hit);
    }

    public override void Update()
    {
        base.Update();
        climbSkill.Update();
    }

    #endregion

    /// <summary>
    /// Only delegates to the base death handling.
    /// </summary>
    public override void Proto_Die(HeroDieParam param)
    {
        base.Proto_Die(param);
   }
}
