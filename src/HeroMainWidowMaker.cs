/*
 * Main hero that shows its first-view model as a HeroModelUnitMainWidowMaker and does nothing when
 * modelFV is empty.
 */
using System.Runtime.CompilerServices;

internal class HeroMainWidowMaker : HeroMain
{
	public override void ShowModelUnitFV()
	{
		if (modelFV.IsNullOrEmpty())
		{
			return;
		}
		unitMgr.ShowModelUnit<HeroModelUnitMainWidowMaker>(modelFV);
	}

	internal override void 졶(toc_fight_switch_weapon a)
	{
		base.졶(a);
	}
}
