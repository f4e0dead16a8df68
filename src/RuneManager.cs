/*
 * Keeps a per-id stack of rune entries for a hero. Each entry added or removed applies or reverts
 * that rune's property on the hero once. Only the main hero loads runes from its rune page at
 * Init. Adding the same id twice stacks it, so the property is applied twice and needs two
 * removals to revert.
 */
using System.Collections.Generic;
using UnityEngine;

public class RuneManager
{
	public class RuneData
	{
		public int id;
	}

	private HeroBase m_hero;

	private HeroMain main;

	private bool isMainHero;

	private Dictionary<int, List<RuneData>> m_runeTable;

	public RuneManager(HeroBase hero)
	{
		m_hero = hero;
		isMainHero = hero is HeroMain;
		if (isMainHero)
		{
			main = hero as HeroMain;
		}
		m_runeTable = new Dictionary<int, List<RuneData>>();
	}

	public void Init(int heroCfgId)
	{
		if (isMainHero)
		{
			p_rune_page heroRuneInfo = RuneDataManager.GetHeroRuneInfo(heroCfgId);
			if (heroRuneInfo != null)
			{
				p_rune[] rune_list = heroRuneInfo.rune_list;
				AddRuneList(rune_list);
			}
		}
	}

	public void AddRuneList(p_rune[] runeList)
	{
		// Null or empty lists are ignored. Null entries, and uids with no item, are skipped one by
		// one.
		if (runeList == null || runeList.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < runeList.Length; i++)
		{
			if (runeList[i] != null)
			{
				ConfigItemLine itemByUid = ItemDataManager.GetItemByUid(runeList[i].uid);
				if (itemByUid != null)
				{
					AddRune(itemByUid.ID);
				}
			}
		}
	}

	public void AddRune(int id)
	{
		if (m_hero == null)
		{
			return;
		}
		List<RuneData> list;
		// An id seen again reuses its list, so duplicates stack rather than replace.
		if (m_runeTable.ContainsKey(id))
		{
			list = m_runeTable[id];
		}
		else
		{
			list = new List<RuneData>();
			m_runeTable.Add(id, list);
		}
		RuneData item = new RuneData
		{
			id = id
		};
		list.Add(item);
		m_hero.heroProperty.SetRuneProperty(id, isAdd: true);
	}

	public void RemoveAllRune()
	{
		// Each id is removed as many times as it was added, reverting every stacked application
		// before the table is cleared.
		foreach (KeyValuePair<int, List<RuneData>> item in m_runeTable)
		{
			for (int i = item.Value.Count - 1; i >= 0; i--)
			{
				RemoveRune(item.Value[i].id);
			}
		}
		m_runeTable.Clear();
	}

	public void RemoveRune(int id)
	{
		if (m_hero == null)
		{
			return;
		}
		if (!m_runeTable.TryGetValue(id, out var value))
		{
			return;
		}
		// The newest copy is popped. The id's list stays in the table even when emptied, so
		// callers must not remove more copies than were added.
		value.RemoveAt(value.Count - 1);
		m_hero.heroProperty.SetRuneProperty(id, isAdd: false);
	}

	public void Release()
	{
	}
}
