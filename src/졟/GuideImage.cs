/*
 * Loads the sprite named by Body and places it as an image under the active object found by
 * Target. A click on the image calls 졑. For MaskMouseClick, the image is also wrapped in a
 * full-screen dark mask. 졟 destroys both objects.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace 졟
{
	internal class GuideImage : 졶.졍
	{
		GameObject m_assetsRoot;
		Image m_mask;

		protected override void 졶()
		{
			ResourceManager.LoadSprite("Guide", 좂좇.Body, OnLoad);
		}

		private void OnLoad(Sprite sprite)
		{
			if (null == 좂좇)
			{
				return;
			}
			m_assetsRoot = new GameObject("imgGuide_" + 좂좇.GuideId);
			// Image
			var image = m_assetsRoot.AddComponent<Image>();
			ExtendFuncHelper.SetSprite(image, sprite, "");

			// GameObject.Find only returns active objects. When none matches, an error is logged
			// and no handler is registered, so no click on this image can call 졑.
			var targetObject = GameObject.Find(좂좇.Target);
			var target = targetObject != null ? targetObject.transform : null;
			if (target == null)
			{
				Logger.Error("指引目标不存在", null);
				return;
			}
			image.rectTransform.SetParent(target, false);

			image.SetNativeSize();
			image.rectTransform.anchorMin = 좂좇.AnchorMin;
			image.rectTransform.anchorMax = 좂좇.AnchorMax;
			image.rectTransform.anchoredPosition = new Vector2(좂좇.Position.x, 좂좇.Position.y);

			// Both handlers listen on the image itself, not on the target; any other CompleteType
			// leaves the image with no handler.
			if (좂좇.CompleteType == GuideCompleteType.MouseClick)
			{
				global::졶.젒.Get(m_assetsRoot).졶(OnMouseClick);
			}
			else if (좂좇.CompleteType == GuideCompleteType.MaskMouseClick)
			{
				global::졶.젒.Get(m_assetsRoot).졶(OnButtonClick);
				// 创建引导层
				if (null == m_mask)
				{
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
				}
				// Here the mask is moved under the target and the image under the mask, both
				// keeping world position, so the image draws above the mask.
				m_mask.rectTransform.SetParent(target, true);
				image.rectTransform.SetParent(m_mask.rectTransform, true);
			}
		}

		protected override void 졟()
		{
			if (m_mask != null)
			{
				GameObject.Destroy(m_mask.gameObject);
			}
			if (m_assetsRoot != null)
			{
				GameObject.Destroy(m_assetsRoot);
			}

			m_assetsRoot = null;

		}

		protected override void Update()
		{

		}

		void OnMouseClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			졑();
		}

		void OnButtonClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			졑();
		}
	}
}
