/*
 * Draws an energy bar that eases toward its target fraction, rising at 0.125 per second and
 * falling at 1 per second. At 0.125 per second, an empty-to-full rise takes 8 seconds. The bar
 * hides itself once it reaches full.
 */
using UnityEngine;
using UnityEngine.UI;

public class HuiXueSkillUI : SkillUIBase
{
	private Image m_progressBar;

	private float m_energyTo = 1f;

	private float m_speedProgressUp = 0.125f;

	private float m_speedProgressDown = 1f;

	public void SetEnergy(float from, float to)
	{
		if (m_progressBar != null)
		{
			// This overload jumps the bar to from, then eases toward to. The single-argument
			// overload only moves the target.
			m_progressBar.fillAmount = from;
		}
		m_energyTo = to;
	}

	public void SetEnergy(float to)
	{
		m_energyTo = to;
	}

	public override void Update()
	{
		base.Update();
		if (!(m_progressBar != null) || !(m_progressBar.fillAmount != m_energyTo))
		{
			return;
		}
		float fill;
		// Each direction clamps at the target, so the bar never overshoots. For example, at 0.9
		// rising toward 0.95 with a 0.5 s frame, it stops at 0.95 instead of 0.9625.
		if (m_progressBar.fillAmount < m_energyTo)
		{
			fill = m_progressBar.fillAmount + m_speedProgressUp * Time.deltaTime;
			if (fill > m_energyTo)
			{
				fill = m_energyTo;
			}
		}
		else
		{
			fill = m_progressBar.fillAmount - m_speedProgressDown * Time.deltaTime;
			if (fill < m_energyTo)
			{
				fill = m_energyTo;
			}
		}
		m_progressBar.fillAmount = fill;
		if (fill >= 1f)
		{
			Show(val: false);
		}
	}

	protected override void OnLoadedUIPrefab(GameObject uiGo)
	{
		base.OnLoadedUIPrefab(uiGo);
		if (!m_released)
		{
			// The image is looked up only when the UI is not already released. It starts full and
			// is re-parented without keeping world position, then its local transform is reset.
			Transform transform = m_uiGO.transform.Find("Privot/Progress");
			m_progressBar = transform.GetComponent<Image>();
			m_progressBar.fillAmount = 1f;
			m_uiGO.transform.SetParent(m_basePanel.transform, worldPositionStays: false);
			ExtendFuncHelper.ResetLocal(m_uiGO.transform);
		}
	}
}
