/*
 * Keeps a global table of per-key bubble counts and draws a small badge on UI transforms from it.
 * SetBubble writes counts and by default raises UI_BUBBLE_CHANGE. ShowBubble sums the counts for
 * one or more keys and shows, updates or hides a "bubble" child under the given parent, building
 * one with CreateBubble the first time it is needed. HasAnyBubble scans the numeric keys, split
 * into two groups by a fixed id list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameCore
{
	class BubbleManager
	{
		/// <summary>
		/// Counts are keyed by string; keys that were never set read as 0.
		/// </summary>
		static Dictionary<string, int> s_bubbleNums = new Dictionary<string, int>();

		public static void SetBubble(string key, int num, bool dispatch = true)
		{
			// Adds a new key or overwrites an existing count, so repeated calls keep only the last
			// value.
			if (!s_bubbleNums.ContainsKey(key))
			{
				s_bubbleNums.Add(key, num);
			}
			else
			{
				s_bubbleNums[key] = num;
			}

			// With dispatch false the count changes silently, and nothing listening for
			// UI_BUBBLE_CHANGE redraws until a later dispatch.
			if (dispatch)
			{
				GameDispatcher.Dispatch(GameEvent.UI_BUBBLE_CHANGE);
			}
		}

		public static void SetBubble(string key, bool show, bool dispatch = true)
		{
			// A shown bubble is stored as count 1 and a hidden one as 0.
			SetBubble(key, show ? 1 : 0, dispatch);
		}

		public static int GetBubbleNum(string key)
		{
			if (s_bubbleNums.ContainsKey(key))
			{
				return s_bubbleNums[key];
			}
			return 0;
		}

		public static bool HasBubble(string key)
		{
			return GetBubbleNum(key) > 0;
		}

		public static void ShowBubble(string key, Transform parent, bool showNum = false, bool pivotToAnchor = false, GridLayoutGroup.Corner corner = GridLayoutGroup.Corner.UpperRight)
        {
            ShowBubble(new string[] { key }, parent, showNum, pivotToAnchor, corner);
		}

		public static void ShowBubble(string[] keys, Transform parent, bool showNum = false, bool pivotToAnchor = false, GridLayoutGroup.Corner corner = GridLayoutGroup.Corner.UpperRight)
		{
			int total = 0;
			// Counts for all keys are added together; for example keys holding 3 and 0 give a
			// total of 3.
			for (int i = 0; i < keys.Length; i++)
			{
				total += GetBubbleNum(keys[i]);
			}

			Text text;
			if (total > 0)
			{
				// Reuses an existing "bubble/Text" child if present, otherwise builds a new badge
				// so the Find on the next line succeeds.
				Transform textTran = parent.Find("bubble/Text");
				if (textTran != null)
				{
					text = textTran.GetComponent<Text>();
				}
				else
				{
					text = CreateBubble(parent, pivotToAnchor, corner);
				}
				parent.Find("bubble").gameObject.TrySetActive(true);

				if (showNum)
				{
					// Totals below 99 show the number; 99 or more shows "99+", so 98 reads "98"
					// and 99 reads "99+".
					text.text = total < 99 ? total.ToString() : "99+";
				}
				else
				{
					text.text = "";
				}
			}
			else
			{
				// A total of 0 only hides an existing badge; nothing is created.
				Transform bubble = parent.Find("bubble");
				if (bubble)
				{
					bubble.gameObject.TrySetActive(false);
				}
			}
		}

		/// <summary>
		/// Builds a 19x19 sliced image named "bubble" with a centered "Text" child, matching the
		/// paths ShowBubble looks up.
		/// </summary>
		private static Text CreateBubble(Transform parent, bool pivotToAnchor = false, GridLayoutGroup.Corner corner = GridLayoutGroup.Corner.UpperRight)
		{
			GameObject bubbleGo = new GameObject("bubble");
			Image image = bubbleGo.AddComponent<Image>();
			image.SetSprite(ResourceManager.LoadSprite(AtlasName.Common2, "bubble"));
			image.type = Image.Type.Sliced;
			bubbleGo.AddComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
			var layout = bubbleGo.AddComponent<HorizontalLayoutGroup>();
			layout.padding = new RectOffset(1, 0, 0, 0);
			bubbleGo.AddComponent<LayoutElement>().minWidth = 19;
			RectTransform rect = bubbleGo.GetComponent<RectTransform>();
			rect.SetParent(parent, false);

			// Anchors both min and max at the chosen corner of the parent; corners not listed keep
			// the default anchors.
			if (corner == GridLayoutGroup.Corner.UpperRight) // 右上角
			{
				rect.anchorMin = Vector2.one;
				rect.anchorMax = Vector2.one;
			}
			else if (corner == GridLayoutGroup.Corner.LowerRight) // 右下角
			{
				rect.anchorMin = new Vector2(1, 0);
				rect.anchorMax = new Vector2(1, 0);
			}
			else if (corner == GridLayoutGroup.Corner.UpperLeft) // 左上角
			{
				rect.anchorMin = new Vector2(0, 1);
				rect.anchorMax = new Vector2(0, 1);
			}
			else if (corner == GridLayoutGroup.Corner.LowerLeft) // 左下角
			{
				rect.anchorMin = Vector2.zero;
				rect.anchorMax = Vector2.zero;
			}

			// With pivotToAnchor the badge pivots on its own matching corner, otherwise on its
			// center.
			rect.pivot = pivotToAnchor ? rect.anchorMin : new Vector2(0.5f, 0.5f);
			rect.anchoredPosition = Vector2.zero;
			rect.sizeDelta = new Vector2(19, 19);

			GameObject textGo = new GameObject("Text");
			Text text = textGo.AddComponent<Text>();
			text.fontSize = 16;
			text.font = ResourceManager.LoadFont(AtlasName.Normal);
			textGo.transform.SetParent(rect, false);
			text.alignment = TextAnchor.MiddleCenter;
			// This overrides the zeroed anchoredPosition, setting the pivot at (-10, -10) from the
			// parent's pivot.
			rect.localPosition = new Vector3(-10, -10, 0);
			return text;
		}

		readonly static int[] s_specialIds = new int[] { 1642, 1643, 1644, 1645, 1646, 1647, 1648, 1649 };

		/// <summary>
		/// Type 1 checks only numeric keys in s_specialIds; any other type checks only numeric keys
		/// outside that list.
		/// </summary>
		public static bool HasAnyBubble(int type = 0)
		{
			// Iterates over a copied key array rather than the live dictionary key collection.
			string[] keys = new string[s_bubbleNums.Keys.Count];
			s_bubbleNums.Keys.CopyTo(keys, 0);
			int id;
			foreach (string key in keys)
			{
				// Keys that do not parse as integers are ignored by both groups.
				if (int.TryParse(key, out id))
				{
					if (1 == type)
					{
						if (System.Array.IndexOf(s_specialIds, id) == -1)
						{
							continue;
						}
					}
					else
					{
						if (System.Array.IndexOf(s_specialIds, id) != -1)
						{
							continue;
						}
					}
					if (HasBubble(key))
					{
                        return true;
					}
				}
			}
			return false;
		}
	}
}
