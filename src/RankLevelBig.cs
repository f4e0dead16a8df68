/*
 * Shows a large rank title: its name, its picture and a row of stars. When animated, the picture
 * drops in from five times size and the parent shakes. Each earned star then pops in on its own
 * timer. Timer ids are kept per star so a later Show can cancel the callbacks still pending.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RankLevelBig : UIBehaviour
{
	private Image v_imgRank;
	private Text v_txtRank;
	private List<Image> v_starList;
	/// <summary>
	/// One pending timer id per star; 0 means none pending.
	/// </summary>
	private int[] v_arrTimeoutids;
	private ShakeControl v_shakeControl;

	protected override void Awake()
	{
		var tr = transform;
		v_imgRank = tr.Find("Image").GetComponent<Image>();
		v_txtRank = tr.Find("Text").GetComponent<Text>();
		v_starList = new List<Image>();
		// Shakes the parent around its current anchored position.
		v_shakeControl = tr.parent.gameObject.AddComponent<ShakeControl>();
		v_shakeControl.Init(tr.parent.GetComponent<RectTransform>().anchoredPosition);
		foreach (Transform child in tr)
		{
			if (child.name == "star")
			{
				v_starList.Add(child.GetComponent<Image>());
			}
		}
		v_arrTimeoutids = new int[v_starList.Count];
	}

	public void Show(int rankValue, bool tween = true)
	{
		var title = ConfigManager.GetConfig<ConfigScoreTitle>().GetLineByValue(rankValue);
		v_txtRank.text = title == null ? "" : title.Name;
		v_imgRank.SetSprite(title == null ? null : ResourceManager.LoadSprite(AtlasName.Common2, "scoreRankBig" + title.range), "");
		if (tween)
		{
			// The picture scales from 5 to 1 over 0.5 seconds, then the parent shakes for 0.3 with
			// strength 5.
			v_imgRank.rectTransform.localScale = new Vector3(5, 5, 1);
			var tweenScale = TweenScale.Begin(v_imgRank.gameObject, 0.5f, Vector3.one);
			tweenScale.method = UITweener.Method.EaseIn;
			tweenScale.SetOnFinished(delegate
			{
				v_shakeControl.Shake(0.3f, 5f);
			});
		}
		else
		{
			v_imgRank.rectTransform.localScale = Vector3.one;
		}
		var star = title == null ? 0 : title.Star;
		var maxStar = title == null ? 0 : title.MaxStar;
		for (int i = 0; i < v_starList.Count; i++)
		{
			System.Action oneff = null;
			var img = v_starList[i];
			// Cancels this star's pending pop, so a callback from an earlier Show cannot repaint
			// the star.
			if (v_arrTimeoutids[i] != 0)
			{
				TimerManager.RemoveTimeOut(v_arrTimeoutids[i]);
				v_arrTimeoutids[i] = 0;
			}
			if (i < star)
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, true);
				img.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "star3"), "");
				if (tween)
				{
					// Star i pops after 1 + 0.5·i seconds; star 2 waits 2 seconds.
					var time = 1f + i * 0.5f;
					// oneff is declared inside the loop, so each star gets its own closure over
					// its own img.
					if (null == oneff)
						oneff = () =>
						{
							img.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "star4"), "");
							img.rectTransform.localScale = new Vector3(0, 0, 1);
							TweenScale.Begin(img.gameObject, 0.2f, Vector3.one);
						};
					v_arrTimeoutids[i] = TimerManager.SetTimeOut(time, oneff, false);
				}
				else
				{
					img.rectTransform.localScale = Vector3.one;
				}
			}
			else if (i < maxStar)
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, true);
				img.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "star3"), "");
				// Removes any tween left from an earlier pop so it cannot rescale this unearned
				// star.
				var ct = img.GetComponent<TweenScale>();
				if (ct)
					Object.Destroy(ct);
				img.rectTransform.localScale = Vector3.one;
			}
			else
			{
				ExtendFuncHelper.TrySetActive(img.gameObject, false);
			}
		}
	}

	void Update()
	{
	}
}
