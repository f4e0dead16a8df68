/*
 * A two-stage skill UI. The first stage is a radial fill with a seconds label; the second is a
 * timed progress bar that reports timeout through a callback. OnLoadedUIPrefab looks up both stage
 * objects, hides them, puts the UI under the base panel and builds the bar layout. Until that has
 * run, the show and progress setters change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowStepSkillUI : SkillUIBase
{
	private const string TRANSMITTING_TEXT = "Transmitting...";

	private GameObject firstStage;
	private GameObject secondStage;
	private Image firstStageProgress;
	private Text firstStageText;
	private UIProgressBar secondStageBar;
	private ProgressBarProp secondStageBarProp;

	public void ShowFirstStage(bool val)
	{
		if (firstStage != null)
		{
			ExtendFuncHelper.TrySetActive(firstStage, val);
		}
	}

	public void ShowSecondStage(bool val)
	{
		if (secondStage != null)
		{
			ExtendFuncHelper.TrySetActive(secondStage, val);
		}
	}

	public void SetFirstStageProgress(float progress, int sec)
	{
		if (firstStageProgress != null && firstStageText != null)
		{
			firstStageProgress.fillAmount = progress;
			// The label shows whole seconds with an s suffix, so 3 becomes 3s.
			firstStageText.text = sec + "s";
		}
	}

	public void SetSecondStageProgress(float time, System.Action onTimeOut)
	{
		if (secondStageBar != null)
		{
			// The timeout callback is stored on the one shared bar property object, so each call
			// replaces the previous callback.
			secondStageBarProp.OnTimeOut = onTimeOut;
			secondStageBar.play("Battle2", "shadowstep_skill_pb_bg", "Battle2", "shadowstep_skill_pb_value", TRANSMITTING_TEXT, time, secondStageBarProp);
			return;
		}
		// If no bar is loaded, the timeout fires at once, so the caller never waits on a missing
		// bar.
		if (onTimeOut != null)
		{
			onTimeOut();
		}
	}

	public void StopSecondStage()
	{
		if (secondStageBar != null)
		{
			secondStageBar.stop();
		}
	}

	protected override void OnLoadedUIPrefab(GameObject uiGO)
	{
		base.OnLoadedUIPrefab(uiGO);
		// Loading can finish after the UI was released; in that case no children are looked up.
		if (m_released)
			return;

		firstStage = m_uiGO.transform.Find("FirstStage").gameObject;
		firstStageProgress = firstStage.transform.Find("Progress").GetComponent<Image>();
		firstStageProgress.fillAmount = 0.5f;
		ShowFirstStage(false);
		firstStageText = firstStage.transform.Find("Text").GetComponent<Text>();
		firstStageText.text = string.Empty;

		secondStage = m_uiGO.transform.Find("SecondStage").gameObject;
		secondStageBar = ExtendFuncHelper.AddMissingComponent<UIProgressBar>(secondStage);
		ShowSecondStage(false);

		m_uiGO.transform.SetParent(m_basePanel.transform, false);
		ExtendFuncHelper.ResetLocal(m_uiGO.transform);

		// The background, fill and text all sit at y -115, with a 200 by 40 text box at font size
		// 22.
		Vector2 barPos = new Vector2(0f, -115f);
		secondStageBarProp = new ProgressBarProp()
		{
			bgPos = barPos,
			progressPos = barPos,
			txtPos = barPos,
			textProp = new TextProp()
			{
				fontSize = 22,
				rect = new RectTransformProp() { size = new Vector2(200f, 40f) }
			}
		};
		Show(true);
	}
}
