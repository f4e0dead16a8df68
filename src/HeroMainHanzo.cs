/*
 * Local-hero variant that forwards controller collisions and per-frame updates to a ClimbSkill,
 * and stops the "poweron" animation before dying.
 */
using UnityEngine;

class HeroMainHanzo : HeroMain,IHeroMove
{
    ClimbSkill climbSkill;

	public override void Init(HeroInitParam param)
	{
        climbSkill = new ClimbSkill(this);
        base.Init(param);
	}

    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        climbSkill.OnControllerColliderHit(hit);
    }

    public override void Update()
    {
        base.Update();
        climbSkill.Update();
    }

	public override void Proto_Die(HeroDieParam a)
	{
        modelUnit.aniCtrl.PlayComplexaction("poweron", false);
        base.Proto_Die(a);
	}
}
