/*
 * Calls 졑 two seconds after HeroMain.singleton is killed; kills of other heroes are ignored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideRevenge : 졶.졍
	{
		protected override void 졶()
		{
			GameDispatcher.AddEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled);
		}

		void OnPlayerKilled(HeroBase victim, HeroBase killer)
		{
			if (victim != HeroMain.singleton)
			{
				return;
			}

			// Each death of the main hero schedules its own 2 s timeout.
			TimerManager.SetTimeOut(2f, 졑, false);
		}

		protected override void 졟()
		{
			GameDispatcher.RemoveEventListener<HeroBase, HeroBase>("player_killed", OnPlayerKilled);
		}

		protected override void Update()
		{

		}
	}
}
