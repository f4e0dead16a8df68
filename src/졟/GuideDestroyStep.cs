/*
 * Calls GuideManager.DestroyGuide with its default sendLog of true as soon as 졶 runs.
 */
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideDestroyStep : 졶.졍
	{
		protected override void 졶()
		{
			GuideManager.DestroyGuide();
		}

		protected override void 졟()
		{

		}

		protected override void Update()
		{

		}
	}
}
