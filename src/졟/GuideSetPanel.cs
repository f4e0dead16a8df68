/*
 * Pops PanelGuideSetting on the POP layer, passing the step as the panel's argument along with
 * MaskAlpha. 졟 hides the panel in m_guideSetPanel when that field is set, then clears it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideSetPanel : 졶.졍
	{
		BasePanel m_guideSetPanel;

		protected override void 졶()
		{
			UIManager.PopPanel<PanelGuideSetting>(new System.Object[] { this }, true, null, false, LayerType.POP, false, 좂좇.MaskAlpha);
		}

		protected override void 졟()
		{
			if (m_guideSetPanel != null)
			{
				m_guideSetPanel.HidePanel();
			}
			m_guideSetPanel = null;
		}

		protected override void Update()
		{

		}
	}
}
