/*
 * Every 0.5 s while enabled and 젻.젮졌 is set, calls 졑 once PanelHall is open; 졟 resets the guide
 * tag.
 */
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideExitBattle : 졶.졍
	{
		const float m_timeInterval = 0.5f;
		bool m_enable;
		float m_timeCounter;

		protected override void 졶()
		{
			GuideManager.m_isEnterBattle = false;
			// 初始化时间间隔变量
			m_timeCounter = Time.time + m_timeInterval;
			m_enable = true;
		}

		protected override void 졟()
		{
			// 重置离开战场条件状态
			GuideManager.ResetTag();
			m_enable = false;
		}

		protected override void Update()
		{
			// m_enable is false after 졟, so a late Update does nothing.
			if (!m_enable || global::졶.젻.젮졌 == null)
			{
				return;
			}

			if (Time.time < m_timeCounter)
			{
				return;
			}

			// 更新时间间隔
			m_timeCounter += m_timeInterval;

			if (UIManager.IsOpen<PanelHall>())
			{
				졑();
			}
		}
	}
}
