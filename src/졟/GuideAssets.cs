/*
 * Loads the battle prefab named by Body and, when the callback runs with 좂좇 still set, applies
 * Layer (if non-empty), position, rotation and scale; 졟 destroys the instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace 졟
{
	internal class GuideAssets : 졶.졍
	{
		GameObject m_assetsRoot;

		protected override void 졶()
		{
			// 直接加载Prefab
			ResourceManager.LoadBattlePrefab(좂좇.Body, OnLoaded, EResType.Battle, false, false);
		}

		void OnLoaded(GameObject assets, uint unused)
		{
			if (null == 좂좇)
			{
				return;
			}

			m_assetsRoot = assets;

			if (!string.IsNullOrEmpty(좂좇.Layer))
			{
				ExtendFuncHelper.ApplyLayer(m_assetsRoot, LayerMask.NameToLayer(좂좇.Layer), null, null, true);
			}

			// These are local values, relative to whatever parent the loader gave the object.
			m_assetsRoot.transform.localPosition = 좂좇.Position;
			m_assetsRoot.transform.localEulerAngles = 좂좇.Rotation;
			m_assetsRoot.transform.localScale = 좂좇.Scale;
		}

		protected override void 졟()
		{
			if (m_assetsRoot != null)
			{
				GameObject.Destroy(m_assetsRoot);
			}

			m_assetsRoot = null;
		}

		protected override void Update()
		{

		}
	}
}
