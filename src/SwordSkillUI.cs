/*
 * Binds the sword skill's countdown panel. Once the prefab has loaded, it finds the FirstStage
 * group with its Progress image and Text label, hides the group, parents it under the base panel
 * and applies the stored show state again. The show and progress setters do nothing until that
 * lookup has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordSkillUI : SkillUIBase
{
	private GameObject m_firstStageGO;

	private GameObject m_extraGO;

	private Image m_progressImage;

	private Text m_timeText;

	public void ShowFirstStage(bool val)
	{
		if (m_firstStageGO != null)
		{
			ExtendFuncHelper.TrySetActive(m_firstStageGO, val);
		}
	}

	public void SetFirstStageProgress(float progress, int sec)
	{
		if (m_progressImage != null && m_timeText != null)
		{
			m_progressImage.fillAmount = progress;
			// Whole seconds with an "s" suffix, so 5 becomes "5s".
			m_timeText.text = sec + "s";
		}
	}

	protected override void OnLoadedUIPrefab(GameObject uiGO)
	{
		base.OnLoadedUIPrefab(uiGO);
		m_firstStageGO = m_uiGO.transform.Find("FirstStage").gameObject;
		m_progressImage = m_firstStageGO.transform.Find("Progress").GetComponent<Image>();
		m_progressImage.fillAmount = 0.5f;
		ShowFirstStage(false);
		m_timeText = m_firstStageGO.transform.Find("Text").GetComponent<Text>();
		m_timeText.text = string.Empty;
		m_uiGO.transform.SetParent(m_basePanel.transform, false);
		ExtendFuncHelper.ResetLocal(m_uiGO.transform);
		Show(m_show);
	}
}
