/*
 * Remote-hero variant that stops the looping "poweron" animation before the base death handling.
 */
using UnityEngine;

class HeroOtherHanzo : HeroOther
{
	public override void Proto_Die(HeroDieParam a)
	{
        modelUnit.aniCtrl.PlayComplexaction("poweron", false);
        base.Proto_Die(a);
	}
}
