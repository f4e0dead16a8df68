/*
 * Every 0.5 s, casts the current aim ray up to 1000 units against battle-interactive layers. When
 * the hit's root object is named Target, it calls 졑.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace 졟
{
	internal class GuideMouseState : 졶.졍
	{
		// 鼠标停留时间（秒）
		const float m_mouseStayTime = 0.5f;
		bool m_enable;
		float m_mouseStayCounter;

		protected override void 졶()
		{
			// 初始化时间间隔变量
			m_mouseStayCounter = Time.time + m_mouseStayTime;
			m_enable = true;
		}

		protected override void 졟()
		{
			m_enable = false;
		}

		protected override void Update()
		{
			if (!m_enable || global::졶.젻.젮졌 == null)
			{
				return;
			}
			if (Time.time < m_mouseStayCounter)
			{
				return;
			}
			// 更新时间间隔
			m_mouseStayCounter += m_mouseStayTime;
			if (졟졟.singleton.camera == null)
			{
				return;
			}

			var ray = AutoAim.CurAimRay;
			RaycastHit hitInfo;
			if (Physics.Raycast(ray, out hitInfo, 1000.0f, LayerUtil.GetBattleInteractiveLayerMask()))
			{
				// 射线瞄准命中的物体不能是建筑
				if (LayerUtil.IsBuildLayer(hitInfo.collider.gameObject.layer))
				{
					return;
				}
				// Comparing the root's name means a hit on any child collider of the target
				// counts.
				if (hitInfo.collider.transform.root.name == 좂좇.Target)
				{
					졑();
				}
			}
		}
	}
}
