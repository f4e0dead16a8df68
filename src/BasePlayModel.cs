/*
 * Holds per-match rule settings and hero-selection limits, copied from a game rule record by Init,
 * which also registers the model with Facade and subscribes to game-state changes. Destroy removes
 * those subscriptions and then calls the overridable Clear. ProcessBar sizes a child bar to a
 * clamped 0–1 fraction of its parent's width. TargetRate carries a target id and an empty
 * overridable rate hook.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bar's width is Value times the parent width, which is read once in the constructor. For
/// example, a parent 200 wide at Value 0.25 gives a 50-wide bar. Later resizing of the parent is
/// not picked up.
/// </summary>
public class ProcessBar
{
	private GameObject m_go;
	private RectTransform m_bar;
	private float m_fullWidth;
	private float m_value;

	public float Value
	{
		get
		{
			return m_value;
		}
		set
		{
			// Clamping keeps the width within 0..m_fullWidth. For example, setting 1.7 stores 1
			// and draws the bar at full width.
			m_value = Mathf.Clamp01(value);
			UpdateBarWidth();
		}
	}

	public ProcessBar(GameObject go, float initValue = 0f)
	{
		m_go = go;
		m_bar = m_go.transform.FindChild("ProcessBar").GetComponent<RectTransform>();
		m_fullWidth = m_go.GetComponent<RectTransform>().rect.width;
		// Assigning through the property rather than the field draws the bar immediately.
		Value = initValue;
	}

	public void TrySetActive(bool isActive)
	{
		m_go.TrySetActive(isActive);
	}

	private void UpdateBarWidth()
	{
		float width = Value * m_fullWidth;
		m_bar.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
	}
}

public class TargetRate
{
	public int targetId;

	protected virtual void SetRate(int targetid, float rate)
	{ }
}

///<summary>
///战斗数据类，用于储存数据
///</summary>
public class BasePlayModel
{
	#region 数据定义
	public List<int> LimitHeroList = new List<int>();
	#endregion


	public int TotalRound;

	public int WinRound;

	public float CdFactor;

	public EptFloat SpeedFactor;

	public int WinParam;

	public ConfigGameRuleLine gameRuleLine;

	/// <summary>
	/// Scratch counts, cleared and rebuilt on every CanSelectHero call; they carry nothing between
	/// calls.
	/// </summary>
	protected Dictionary<int, int> m_heroSelctedTimesDic = new Dictionary<int, int>();


	public int RepeatHeroCount;

	public void Init(ConfigGameRuleLine rule)
	{
		gameRuleLine = rule;
		//参数设置
		WinRound = rule.WinRound;
		TotalRound = rule.MaxRound;
		CdFactor = rule.CDPer;
		SpeedFactor = rule.SpeedPer;
		RepeatHeroCount = rule.HeroCountLimit;
		WinParam = rule.WinParam;
		InitLimitHeroData(rule);
		InitEvent();
	}

	protected virtual void InitEvent()
	{
		Facade.Instance.RegisterEvent(this);
		GameDispatcher.AddEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
	}

	protected virtual void RemoveEvent()
	{
		Facade.Instance.RemoveEvent(this);
		GameDispatcher.RemoveEventListener<GameState>("ow_gamestate_change", OnGameStateChange);
	}

	protected virtual void OnGameStateChange(GameState state)
	{ }

	/// <summary>
	/// A hero that is in LimitHeroList is refused, and so is every hero when the list is null. With
	/// RepeatHeroCount 0, any other hero passes. Otherwise friendly HeroOther entries are counted
	/// by config ID, and the hero passes only while its count is below the limit. For example, with
	/// a limit of 2 and two teammates already on that ID, it returns false.
	/// </summary>
	public bool CanSelectHero(int heroId)
	{
		m_heroSelctedTimesDic.Clear();
		if(LimitHeroList != null && !LimitHeroList.Contains(heroId))
		{
			if(RepeatHeroCount == 0)
			{
				return true;
			}

			foreach(var rain in global::졶.WorldManager.singleton.GetHeroDict())
			{
				HeroBase hero = rain.Value;
				if(hero is HeroOther && hero.heroCfg != null && !hero.isEnemy)
				{
					int otherHeroId =  hero.heroCfg.ID;
					if(!m_heroSelctedTimesDic.ContainsKey(otherHeroId))
					{
						m_heroSelctedTimesDic[otherHeroId] = 1;
					}
					else
					{
						m_heroSelctedTimesDic[otherHeroId] = m_heroSelctedTimesDic[otherHeroId] + 1;
					}
				}
			}

			if(!m_heroSelctedTimesDic.ContainsKey(heroId) || m_heroSelctedTimesDic[heroId] < RepeatHeroCount)
			{
				return true;
			}
		}
		return false;
	}

	//初始化相关的数据
	void InitLimitHeroData(ConfigGameRuleLine line)
	{
		{
			//解析限用英雄列表
			LimitHeroList.Clear();
			// The rule's HeroLimit text is split on ';' into ids. The list is cleared first so
			// that a later Init does not append to the old limits.
			Util.GetIntArray(ref LimitHeroList, line.HeroLimit, ';');
		}
	}


	public virtual void Clear()
	{ }

	/// <summary>
	/// Unsubscribes through RemoveEvent first, then resets state through the subclass's Clear.
	/// </summary>
	public virtual void Destroy()
	{
		RemoveEvent();
		Clear();
	}
}
