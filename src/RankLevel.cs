/*
 * Shows a rank title picture and a row of star images. The title and star counts are looked up in
 * ConfigScoreTitle, either by score value in Show or by title id in ShowID. Init must run before
 * either call; Awake runs it unless it already ran.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RankLevel : UIBehaviour
{
	private Image v_imgRank;
	private List<Image> v_starList;
	/// <summary>
	/// Lets a caller run Init before Awake without Awake redoing it.
	/// </summary>
	private bool bInit;
	protected override void Awake()
	{
		if (bInit){ return; }
		bInit = true;
		Init();
	}

	public void Init()
	{
		bInit = true;
		var tr = transform;
		v_imgRank = tr.Find("Image").GetComponent<Image>();
		v_starList = new List<Image>();
		// Only direct children named "star" count, in hierarchy order, so that order is the fill
		// order.
		foreach (Transform child in tr)
		{
			if (child.name == "star")
			{
				v_starList.Add(child.GetComponent<Image>());
			}
		}
	}

	//攻击力的排名称号用的
	public void Show(int rankValue , bool hidestar = false )
	{
		var range = ConfigManager.GetConfig<ConfigScoreTitle>().GetLineByValue(rankValue);
		v_imgRank.SetSprite(range == null ? null : ResourceManager.LoadSprite(AtlasName.Common2, range.IconKey), "");
		v_imgRank.SetNativeSize();
		// A missing title gives zero stars and a zero maximum, so every star is hidden.
		var star = range == null ? 0 : range.Star;
		var maxStar = range == null ? 0 : range.MaxStar;
		for (int i = 0; i < v_starList.Count; i++)
		{
			var img = v_starList[i];
			// Earned stars use star2 and unearned stars up to MaxStar use star1, and the rest are
			// hidden. With Star 2, MaxStar 5 and six images, entries 0–1 are earned, 2–4 unearned
			// and 5 hidden.
			if (i < star)
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, true);
				img.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "star2"), "");
			}
			else if (i < maxStar)
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, true);
				img.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "star1"), "");
			}
			else
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, false);
			}
			//隐藏称号的时候（综合、防御综合）
			if (i >= star)
			{
				if (hidestar)
				{
					ExtendFuncHelper.TrySetActive(img.gameObject, false);
				}
			}
		}
	}
	
	//这个是专门给玩家基础信息用的接口
	public void ShowID(int rankID)
	{
		// Same drawing as Show, but looked up by title id and without the hidestar option.
		var range = ConfigManager.GetConfig<ConfigScoreTitle>().GetLine(rankID);
		v_imgRank.SetSprite(range == null ? null : ResourceManager.LoadSprite(AtlasName.Common2, range.IconKey), "");
		v_imgRank.SetNativeSize();
		var star = range == null ? 0 : range.Star;
		var maxStar = range == null ? 0 : range.MaxStar;
		for (int i = 0; i < v_starList.Count; i++)
		{
			var img = v_starList[i];
			if (i < star)
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, true);
				img.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "star2"), "");
			}
			else if (i < maxStar)
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, true);
				img.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "star1"), "");
			}
			else
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, false);
			}
		}
	}
}
