/*
 * Starts the chapter named by Target once the level of 젟.젮종 reaches Content, when Title is
 * "WhenLevelGE".
 */
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideCondition : 졶.졍
	{
		// 指引检测时间间隔
		const float m_timeInterval = 0.5f;
		float m_timeCounter;

		protected override void 졶()
		{
			if (정().Title == "WhenLevelGE" && global::졶.젟.젮종.level >= int.Parse(정().Content))
			{
				GuideManager.StartChapterName(정().Target);
			}
		}

		protected override void 졟()
		{

		}

		protected override void Update()
		{
            if (정() == null) return;
			if (Time.time < m_timeCounter)
			{
				return;
			}

			// 更新时间间隔
			m_timeCounter += m_timeInterval;

			if (정().Title == "WhenLevelGE" && global::졶.젟.젮종.level >= int.Parse(정().Content))
			{
				GuideManager.StartChapterName(정().Target);
			}
		}
	}
}
