/*
 * Two step classes, each popping a guide panel on the POP layer with the step as the panel's only
 * argument and MaskAlpha for the mask. They differ only in the panel type and the sixth PopPanel
 * flag.
 */
using System;
using UnityEngine;

class GuidePanel : 졶.졍
{
	BasePanel m_guidePanel;

	protected override void 졶()
	{
		m_guidePanel = UIManager.PopPanel<PanelGuide>(new System.Object[] { this } , true, null, false, LayerType.POP, false, 좂좇.MaskAlpha);
	}

	protected override void 졟()
	{
		if (m_guidePanel != null)
		{
			m_guidePanel.HidePanel();
		}
		// Clearing the reference after hiding makes a second 졟 call a no-op instead of hiding the
		// panel twice.
		m_guidePanel = null;
	}

	protected override void Update()
	{

	}
}

class GuidePanelTrain : 졶.졍
{
    BasePanel m_guidePanel;

    protected override void 졶()
    {
        m_guidePanel = UIManager.PopPanel<PanelGuideTrain>(new System.Object[] { this }, true, null, false, LayerType.POP, true, 좂좇.MaskAlpha);
    }

    protected override void 졟()
    {
        if (m_guidePanel != null)
        {
            m_guidePanel.HidePanel();
        }
        m_guidePanel = null;
    }

    protected override void Update()
    {

    }
}
