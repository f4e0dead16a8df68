/*
 * Points an animated arrow with a tip text at a UI element returned by 졭, and can dim the screen
 * with a mask that lifts the element above it. 졶 loads the sprite, and OnLoad builds the arrow
 * under the element. If the element does not exist yet, OnLoad builds the arrow hidden under the
 * root canvas until Update finds the element. WaitEnableLayout then freezes a parent grid layout
 * and hands off to CK. CK wires the click or press handler and, for mask types, builds the mask
 * and moves the element under it after a short timer. 졟 undoes each part: handlers, arrow, the
 * element's parent and sibling index, layout flags and mask.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace 졟
{
	internal class GuideArrow : 졶.졍
	{
		GameObject m_guideUI;
		/// <summary>
		/// Holds the element returned by 졭; the arrow is parented to it and, for mask types, it is
		/// moved under the mask.
		/// </summary>
		Transform m_oldParent;
		Image m_uiArrow;
		Image m_mask;
		/// <summary>
		/// Parent and sibling index the element had before SetGuideMaskPos moved it, used by 졟 to
		/// put it back.
		/// </summary>
		Transform m_maskParent;
		/// <summary>
		/// Enabled states of the GridLayoutGroup and ContentSizeFitter before WaitEnableLayout
		/// turned them off, restored in 졟.
		/// </summary>
		bool m_originEnable1;
		bool m_originEnable2;
		int m_oriSiblingIndex;
		GridLayoutGroup m_gridLayoutGroup;
		ContentSizeFitter m_contentSizeFitter;

		protected override void 졶()
		{
			ResourceManager.LoadSprite("Guide", "guideArrow", OnLoad);
		}

		void OnLoad(Sprite sprite)
		{
			if (null == 좂좇)
			{
				return;
			}

			m_oldParent = 졭();

			m_guideUI = new GameObject("imgGuide_" + 좂좇.GuideId);
			if (m_oldParent != null)
			{
				m_guideUI.transform.SetParent(m_oldParent, false);
			}
			else
			{
				// Until the element exists, the arrow waits hidden under the root canvas; Update
				// reparents and shows it once 졭 returns the element.
				m_guideUI.transform.SetParent(UIManager.m_rootCanvas, false);
				ExtendFuncHelper.TrySetActive(m_guideUI, false);
			}
			var guideUIRectTransform = m_guideUI.AddComponent<RectTransform>();
			guideUIRectTransform.anchoredPosition = new Vector2(좂좇.Position.x, 좂좇.Position.y);

			m_guideUI.transform.localScale = 좂좇.Scale;

			m_uiArrow = new GameObject("imgArrow").AddComponent<Image>();
			m_uiArrow.rectTransform.SetParent(m_guideUI.transform, false);
			ExtendFuncHelper.SetSprite(m_uiArrow, sprite, "");
			m_uiArrow.SetNativeSize();
			m_uiArrow.rectTransform.anchorMin = 좂좇.AnchorMin;
			m_uiArrow.rectTransform.anchorMax = 좂좇.AnchorMax;
			m_uiArrow.rectTransform.localEulerAngles = 좂좇.Rotation;
			// The tip text fills the arrow container (full anchors, zero size delta) raised 23
			// units, centred and unwrapped, so long Content runs past the edges.
			var textTips = Util.CreateText(m_guideUI.transform, new Vector2(0, 23), 18, default(Color32), null, TextAnchor.UpperLeft);
			textTips.gameObject.name = "txtTip";
			textTips.rectTransform.anchorMin = Vector2.zero;
			textTips.rectTransform.anchorMax = Vector2.one;
			textTips.rectTransform.anchoredPosition = new Vector2(0, 23);
			textTips.rectTransform.sizeDelta = Vector2.zero;
			textTips.alignment = TextAnchor.UpperCenter;
			textTips.text = 좂좇.Content;
			textTips.horizontalOverflow = HorizontalWrapMode.Overflow;

			// When the element is still missing, layout work is started later from Update instead.
			if (m_oldParent != null)
			{
				WaitEnableLayout();
			}
		}

		void WaitEnableLayout()
		{
			// grid animation
			if (m_oldParent.parent.GetComponent<GridLayoutGroup>())
			{
				// The freeze runs after a 0.001 s timeout rather than at once. Without a
				// GridLayoutGroup on the parent, the ContentSizeFitter is not touched and CK runs
				// immediately.
				TimerManager.SetTimeOut(0.001f, () =>
				{
					m_gridLayoutGroup = m_oldParent.parent.GetComponent<GridLayoutGroup>();
					if (m_gridLayoutGroup != null)
					{
						m_originEnable1 = m_gridLayoutGroup.enabled;

						m_gridLayoutGroup.enabled = false;
					}

					m_contentSizeFitter = m_oldParent.parent.GetComponent<ContentSizeFitter>();
					if (m_contentSizeFitter != null)
					{
						m_originEnable2 = m_contentSizeFitter.enabled;

						m_contentSizeFitter.enabled = false;
					}

					CK();
				}, false);
			}
			else
			{
				CK();
			}
		}

		void CK()
		{
			// When Update reruns 졶 after the arrow is destroyed, OnLoad reaches CK again with the
			// old mask still present. The mask is therefore hidden here and reused below rather
			// than created a second time.
			if (m_mask != null)
			{
				ExtendFuncHelper.TrySetActive(m_mask.gameObject, false);
			}

			if (좂좇.CompleteType == GuideCompleteType.MouseClick)
			{
				// Click types register through 젒 and press types through 젱; 졟 removes the handler
				// from the same one.
				global::졶.젒.Get(m_oldParent).졶(OnMouseClick);

			}
			else if (좂좇.CompleteType == GuideCompleteType.MouseDown)
			{
				global::졶.젱.Get(m_oldParent).졶(OnMouseClick);
			}
			else if (좂좇.CompleteType == GuideCompleteType.MaskMouseClick || 좂좇.CompleteType == GuideCompleteType.MaskMouseDown)
			{
				// 事件
				if (좂좇.CompleteType == GuideCompleteType.MaskMouseClick)
				{
					global::졶.젒.Get(m_oldParent).졶(OnMouseClick);
				}
				else if (좂좇.CompleteType == GuideCompleteType.MaskMouseDown)
				{
					global::졶.젱.Get(m_oldParent).졶(OnMouseClick);
				}

				// 创建引导层
				if (null == m_mask)
				{
					// The mask stretches over the whole guide layer, tinted black at MaskAlpha. It
					// has its own pixel-perfect Canvas and a SortingOrderRenderer, and starts
					// hidden until it is shown just below.
					GameObject go = new GameObject("Guide_mask");
					m_mask = go.AddComponent<Image>();
					m_mask.rectTransform.SetParent(UIManager.m_guideLayer, false);
					m_mask.gameObject.layer = global::졶.젎.젭졔;
					m_mask.rectTransform.SetAsFirstSibling();
					m_mask.rectTransform.anchorMin = Vector2.zero;
					m_mask.rectTransform.anchorMax = Vector2.one;
					m_mask.rectTransform.anchoredPosition = Vector2.zero;
					m_mask.rectTransform.sizeDelta = Vector2.zero;
					m_mask.color = new Color(0, 0, 0, 좂좇.MaskAlpha);

					// 提高遮罩层级
					var cvs = ExtendFuncHelper.AddMissingComponent<Canvas>(go);
					cvs.overridePixelPerfect = true;
					cvs.pixelPerfect = true;
					go.AddComponent<SortingOrderRenderer>();

					ExtendFuncHelper.TrySetActive(m_mask.gameObject, false);
				}

				// The element's place is recorded before SetGuideMaskPos moves it, so 졟 can return
				// it to the same parent and index.
				m_oriSiblingIndex = m_oldParent.GetSiblingIndex();
				m_maskParent = m_oldParent.parent;

				// 保持遮罩为激活状态，避免遮罩显示被隐藏的物体
				ExtendFuncHelper.TrySetActive(m_mask.gameObject, true);


				// 不可缺少，用于避免之前显示遮罩过程中留下的设置
				m_mask.rectTransform.anchoredPosition = Vector2.zero;

				// 先延时，将事件屏蔽图层设置在最上层
				TimerManager.SetTimeOut(0.001f, this.SetGuideMaskPos, false);
			}
		}

		/// <summary>
		/// Shared by all four completion types; the event arguments are ignored.
		/// </summary>
		void OnMouseClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			졑();
		}

		protected override void 졟()
		{
			if (m_oldParent != null)
			{
				// Only 젒 listeners get the extra 졟 call when 졶 returns true; 젱 listeners just drop
				// the handler.
				if (좂좇.CompleteType == GuideCompleteType.MouseClick || 좂좇.CompleteType == GuideCompleteType.MaskMouseClick)
				{
					var listener = global::졶.젒.Get(m_oldParent);
					listener.졟(OnMouseClick);
					if (listener.졶())
						listener.졟();
				}
			}

			if (m_oldParent != null)
			{
				if (좂좇.CompleteType == GuideCompleteType.MouseDown || 좂좇.CompleteType == GuideCompleteType.MaskMouseDown)
				{
					global::졶.젱.Get(m_oldParent).졟(OnMouseClick);
				}
			}

			// 销毁动态创建的箭头
			if (m_guideUI != null)
			{
				GameObject.Destroy(m_guideUI);
			}

			// 恢复遮罩
			if (m_maskParent != null && m_oldParent != null)
			{
				// The element goes back to its old parent before the mask is destroyed below,
				// because destroying the mask would also destroy any child still under it.
				m_oldParent.SetParent(m_maskParent, true);

				// 恢复同级索引
				m_oldParent.SetSiblingIndex(m_oriSiblingIndex);
			}

			if (m_gridLayoutGroup != null)
			{
				m_gridLayoutGroup.enabled = m_originEnable1;
			}
			if (m_contentSizeFitter != null)
			{
				m_contentSizeFitter.enabled = m_originEnable2;
			}
			if (m_mask != null)
			{
				GameObject.Destroy(m_mask.gameObject);
			}

			m_mask = null;
			m_maskParent = null;
			m_guideUI = null;
			m_oldParent = null;
		}

		protected override void Update()
		{
			// 箭头震动
			if (m_uiArrow)
			{
				// A Rotation.z of exactly 0 or 180 bobs the arrow vertically, anything else
				// horizontally. The offset is 10·sin(8t), swinging between -10 and 10 units with a
				// period of about 0.79 s.
				if (좂좇.Rotation.z == 0 || 좂좇.Rotation.z == 180)
				{
					m_uiArrow.rectTransform.anchoredPosition = new Vector2(0, 10 * Mathf.Sin(Time.time * 8));
				}
				else
				{
					m_uiArrow.rectTransform.anchoredPosition = new Vector2(10 * Mathf.Sin(Time.time * 8), 0);
				}

				if (null == m_oldParent)
				{
					m_oldParent = 졭();
					if (null != m_oldParent)
					{
						// 等待成功获取到UI
						m_guideUI.transform.SetParent(m_oldParent, false);
						ExtendFuncHelper.TrySetActive(m_guideUI, true);

						WaitEnableLayout();
					}
				}
				else if (m_mask)
				{
					// The mask follows the element's own activeSelf each frame.
					if (!m_oldParent.gameObject.activeSelf)
					{
						ExtendFuncHelper.TrySetActive(m_mask.gameObject, false);
						return;
					}

					ExtendFuncHelper.TrySetActive(m_mask.gameObject, true);
				}
			}
			else if (null == m_uiArrow && !object.ReferenceEquals(m_uiArrow, null))
			{
				// 箭头消失
				m_uiArrow = null;
				졶();
			}
		}

		void SetGuideMaskPos()
		{
			// Keeping world position leaves the element where it was on screen while it becomes a
			// child of the mask.
			m_oldParent.SetParent(m_mask.rectTransform, true);

			// 将遮罩层背景UI层置在最底层，避免遮罩遮挡关键物体
			SortingOrderRenderer.RebuildAll();
		}
	}
}
