using System.Collections.Generic;
using UnityEngine;

namespace 졶
{
	/// <summary>
	/// Guide step base under the names the step classes and GuideManager use; the runner itself
	/// (step list, config walk, completion) is GameLogic.GuideStep.
	/// </summary>
	internal abstract class 졍 : GameLogic.GuideStep
	{
		/// <summary>Step start.</summary>
		protected abstract void 졶();

		/// <summary>Step end.</summary>
		protected abstract void 졟();

		protected override void OnStart()
		{
			졶();
		}

		protected override void OnEnd()
		{
			졟();
		}

		/// <summary>The step's config line; null once the step has ended.</summary>
		protected ConfigGuideLine 좂좇
		{
			get { return m_line; }
		}

		protected ConfigGuideLine 정()
		{
			return m_line;
		}

		/// <summary>Completes the step.</summary>
		protected void 졑()
		{
			Complete();
		}

		/// <summary>The UI object named by the step's Target.</summary>
		protected Transform 졭()
		{
			return FindTarget();
		}

		/// <summary>Ids of the steps completed since the guide started.</summary>
		protected static List<int> 좂졞
		{
			get { return m_finishedIds; }
		}

		public static void 졶(int guideId)
		{
			StartGuide(guideId);
		}

		public static void 졶(string chapterName)
		{
			StartChapter(chapterName);
		}

		public static void 졶(bool sendLog)
		{
			StopGuide(sendLog);
		}

		public static void 젲()
		{
			RedoCurrent();
		}

		public static void 젭()
		{
			ResetHero();
		}

		public static bool 젣()
		{
			return IsRunning();
		}

		public static void 좂()
		{
			UpdateAll();
		}
	}
}
