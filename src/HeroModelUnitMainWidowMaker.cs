/*
 * First-view model whose landing plays "jumpHuanchong" when the hero's model is in the "pistol"
 * state and "jumpHuanchong2" otherwise; in third-view mode it delegates the landing to the
 * third-view model.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class HeroModelUnitMainWidowMaker : HeroModelUnitMain
{
	public override void JumpFinished()
	{
		if (this.InThirdViewMode())
		{
			this.m_tvModel.JumpFinished();
			return;
		}
		bool isPistol = false;
		if (m_hero != null && m_hero.modelUnit != null)
		{
			isPistol = m_hero.modelUnit.aniCtrl.졟("pistol");
		}
		aniCtrl.졶("jumpHuanchong" + ((!isPistol) ? "2" : ""), -1, 0f);
	}
}
