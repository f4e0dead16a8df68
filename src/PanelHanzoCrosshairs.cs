/*
 * Crosshair panel that shows the bow charge: each Update reads the hero's power-on progress,
 * shrinks a circle and fades it in.
 */
using UnityEngine;
using UnityEngine.UI;

class PanelHanzoCrosshairs : BasePanel
{
	RectTransform m_tranCircle;
	Image m_imgCircle;

    HeroMainHanzo m_hero;
    SHanzoSkillManager m_skillManager;

	public PanelHanzoCrosshairs()
	{
		SetPanelPrefabPath("hanzo/crosshairs");

	}

	public override void Init()
	{
		m_tranCircle = m_tran.Find("bowCircle").GetComponent<RectTransform>();
		m_imgCircle = m_tran.Find("bowCircle").GetComponent<Image>();
	}

	public override void InitEvent()
	{
	}

	public override void OnShow()
	{
        m_hero = HeroMain.singleton as HeroMainHanzo;
        if (m_hero != null) { m_skillManager = m_hero.skillMgr as SHanzoSkillManager; }
	}


	public override void OnHide()
	{
	}

	public override void OnBack()
	{
	}

    public override void OnDestroy()
    {
    }

	public override void Update()
	{
        if(m_hero == null || m_skillManager == null)
		{
			return;
		}

		// Progress counts as 0 when not charging. At 0.25 the circle scales to 1.5 with alpha
		// 0.25; at 1 it shrinks to 0 and is fully opaque.
		float curHoldPower = m_skillManager.IsPoweringOn()?m_skillManager.GetPowerOnProgress():0;

		m_tranCircle.localScale = Vector3.one * (1 - curHoldPower) * 2;
		Color c = m_imgCircle.color;
		c.a = curHoldPower;
		m_imgCircle.color = c;
	}

}
