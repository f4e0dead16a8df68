/*
 * Dispatches the parameterless "guide_finish" event, then calls 졑 within the same 졶 call.
 */
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideFinishStep : 졶.졍
	{
		protected override void 졶()
		{
			GameDispatcher.Dispatch("guide_finish");
			졑();
		}

		protected override void 졟()
		{

		}

		protected override void Update()
		{

		}
	}
}
