/*
 * Plays the guide voice named by Body and calls 졑 at once, without waiting for playback to end.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideDialog : 졶.졍
	{
		protected override void 졶()
		{
			// 播放音效
			AudioManager.PlayGuideVoice(정().Body);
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
