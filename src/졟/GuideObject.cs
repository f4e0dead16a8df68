/*
 * Waits for a click or press on the UI element returned by 졭, without drawing anything, and calls
 * 졑 when it happens. If 졭 returns null in 졶, Update keeps polling until the element appears, then
 * registers the handler. 졟 removes the handler from the same listener type that CK used and
 * forgets the element.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace 졟
{
	internal class GuideObject : 졶.졍
	{
		Transform m_oldParent;

		protected override void 졶()
		{
			// With no 좂좇, 졶 does nothing and the element is left for Update to find.
			if (null == 좂좇)
			{
				return;
			}

			m_oldParent = 졭();
			if (m_oldParent != null)
			{
				CK();
			}
		}

		void CK()
		{
			// 事件
			if (좂좇.CompleteType == GuideCompleteType.MouseClick)
			{
				// MouseClick goes through 젒 and MouseDown through 젱; other completion types
				// register nothing.
				global::졶.젒.Get(m_oldParent).졶(OnMouseClick);
			}
			else if (좂좇.CompleteType == GuideCompleteType.MouseDown)
			{
				global::졶.젱.Get(m_oldParent).졶(OnMouseClick);
			}
		}

		void OnMouseClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			졑();
		}

		protected override void 졟()
		{
			if (m_oldParent != null)
			{
				if (좂좇.CompleteType == GuideCompleteType.MouseClick)
				{
					var listener = global::졶.젒.Get(m_oldParent);
					listener.졟(OnMouseClick);
					// As in GuideArrow, only the 젒 listener gets the extra 졟 call when its 졶
					// returns true.
					if (listener.졶())
						listener.졟();
				}
			}

			if (m_oldParent != null)
			{
				if (좂좇.CompleteType == GuideCompleteType.MouseDown)
				{
					global::졶.젱.Get(m_oldParent).졟(OnMouseClick);
				}
			}

			m_oldParent = null;
		}

		protected override void Update()
		{
			if (null == m_oldParent)
			{
                m_oldParent = 졭();
                if (null != m_oldParent)
                {
                    // 等待成功获取到UI
                    CK();
                }
			}
		}
	}
}
