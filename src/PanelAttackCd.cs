/*
 * Countdown panel for the start of a match. Each Update hides the panel unless CheckAttackTime
 * finds text to show, so visibility is recomputed every frame. During Init it shows how many
 * players are still missing. During Begin it counts down to the rule's Time_begin, switching from
 * whole seconds to decimals at 10 or below. One-shot sounds are guarded by flags that Clear resets
 * on show and on game end. In AD mode, its background and texts are hidden.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

internal class PanelAttackCd : PanelPlayModelBase
{
	private BasePlayModel m_gamePlayModel;

	//子节点 
	Text txt_AttackCD;
	Text txt_AttackTip;

	/// <summary>
	/// Last big-number tip shown. OnShow sets it to -1, so the first whole second below 6 always
	/// displays.
	/// </summary>
	int lastNum;
	bool hasPlayBgAudio;
	bool hasPlay30sAttack;

	bool isSetActive;

	public PanelAttackCd()
	{
		SetPanelPrefabPath("AttackCD");
	}

	/// <summary>
	/// OnShow sets it to -1, which forces the first Init-state frame to write the waiting text.
	/// </summary>
	int playerCount;
	public override void Init()
	{
		base.Init();
		bg = m_tran.GetComponent<RectTransform>();
		txt_AttackCD = m_tran.Find("CD/Text").GetComponent<Text>();
		txt_AttackTip = m_tran.Find("Tip/Text").GetComponent<Text>();
		// ADCdTips may be absent. In that case txt_occupyCd stays null, and it is checked before
		// each write.
		if(m_tran.parent.Find("ADCdTips") != null)
		{
			txt_occupyCd = m_tran.parent.Find("ADCdTips/txtTime").GetComponent<Text>();
		}
		m_gamePlayModel = Facade.Instance.GamePlayModel;
		if(m_gamePlayModel != null && m_gamePlayModel is OwPlayModel && (m_gamePlayModel as OwPlayModel).curRuleModel == RuleModel.AD)
		{
			m_tran.Find("Bg").gameObject.TrySetActive(false);
			txt_AttackCD.gameObject.TrySetActive(false);
			txt_AttackTip.gameObject.TrySetActive(false);
		}
		else
		{
			m_tran.Find("Bg").gameObject.TrySetActive(true);
			txt_AttackCD.gameObject.TrySetActive(true);
			txt_AttackTip.gameObject.TrySetActive(true);
		}
	}

	public override void OnShow()
	{
		Clear();
		lastNum = -1;
		playerCount = -1;
		if(m_gamePlayModel != null && m_gamePlayModel is OwPlayModel && (m_gamePlayModel as OwPlayModel).curRuleModel == RuleModel.AD)
		{
			m_go.TrySetActive(false);
		}
		else
		{
			m_go.TrySetActive(true);
		}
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

	protected override void OnGameDone()
	{
		base.OnGameDone();
		Clear();
	}

	private void Clear()
	{
		hasPlayBgAudio = false;
		hasPlay30sAttack = false;
	}

	private Text txt_occupyCd;

	RectTransform bg;

	public override void Update()
	{
		// Reset every frame; CheckAttackTime sets it when the Init or Begin text should show.
		isSetActive = false;
		CheckAttackTime();
		m_tran.gameObject.TrySetActive(isSetActive);
	}

	void CheckAttackTime()
	{
		if(BattleDataCenter.singleton.gameState == GameState.Init)
		{
			isSetActive = true;
			if (BattleDataCenter.singleton.playerDic.Keys.Count != playerCount)
			{
				playerCount = BattleDataCenter.singleton.playerDic.Keys.Count;
				// For example, 7 players give "Still need:3". The text and layout change only when
				// the count changes.
				txt_AttackTip.text = "Waiting for other players. Still need:" + (10 - playerCount);
				txt_AttackTip.transform.parent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				bg.sizeDelta = new Vector2(337, 33);
			}
		}
		else
		{
			bg.sizeDelta = new Vector2(207, 33);
			txt_AttackTip.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-25,0);
			txt_AttackTip.text = "Match starts in";
		}
		
		if(BattleDataCenter.singleton.gameState == GameState.Begin)
		{
			// Seconds left until Time_begin. For example, Time_begin 60 and gameTime 48.3 give
			// 11.7, which shows as 11.
			float cd = m_gamePlayModel.gameRuleLine.Time_begin - BattleDataCenter.singleton.gameTime;
			// Each sound plays once per show through its flag. The 30-second cue needs a frame
			// where cd falls in (29, 30].
			if(cd <= 15 && cd > 0.1f && !hasPlayBgAudio)
			{
				hasPlayBgAudio = true;
				SoundManager.Instance.PlayBgSound("GameCountdown", true);
			}
			if(!hasPlay30sAttack && cd <= 30 && cd > 29f)
			{
				hasPlay30sAttack = true;
				SoundManager.Instance.PlayUISound("beginAttack", AudioManager.FightSoundVolume);
			}
			if(cd > 10)
			{
				isSetActive = true;
				txt_AttackCD.text = ((int)cd).ToString();
				if(txt_occupyCd != null)
				{
					txt_occupyCd.text = ((int)cd).ToString();
				}
			}
			else if(cd > 0)
			{
				isSetActive = true;
				txt_AttackCD.text = cd.ToString("0.00");
				if(txt_occupyCd)
				{
					txt_occupyCd.text = cd.ToString("0.0");
				}
				if(cd < 6)
				{
					// Ceiling maps 2.4 to 3, so each whole number from 6 down to 1 shows once as
					// cd passes it. 6 gets a tip but no speech.
					int num = Mathf.CeilToInt(cd);
					if(num != lastNum)
					{
						PanelCenterTip.ShowTip(AnimationType.type3, num.ToString(), 0.5f);
						if(num == 3)
						{
							SoundManager.Instance.PlayUISound("OccupyUnlock", AudioManager.FightSoundVolume);
						}
						lastNum = num;
						if(num <= 5)
						{
							SoundManager.Instance.PlaySpeechSound("systemSpeed/num_" + num);
						}
						else if(num == 0)
						{
							SoundManager.Instance.PlaySpeechSound("systemSpeed/FirstRoundStart");
						}
					}
				}
			}
		}
	}
}
