// Stand-in for the Unity engine (UnityEngine): not part of Unity. A blank placeholder prefab can't know its prefab's
// starting state; where the game needs it the project holds it in assets/Views.txt, and this applies it to each child
// the placeholder makes. A line: PREFAB PATH WHAT [VALUE] (PATH from the prefab's root), WHAT one of
//   hidden          the child starts hidden
//   input TEXT      the child is an InputField whose text component is its child TEXT
//   limit N         the child is an InputField with character limit N
//   group [A B ..]  the child is a ToggleGroup, and each child made under it (or only A, B ..) a Toggle of that group
//   size W H        the child's RectTransform is W by H (a viewport's size)
//   children A B .. the child holds children named A, B .. from the start (a tab strip's toggles)
//   scroll CONTENT  the child is a ScrollRect whose content is its child CONTENT
//   range MIN MAX   the child is a Slider from MIN to MAX
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

namespace UnityEngine
{
	internal static class Views
	{
		static Dictionary<string, List<string[]>> s_Rules;

		internal static void Reset() { s_Rules = null; }

		static List<string[]> Rules(GameObject go)
		{
			if (s_Rules == null)
			{
				s_Rules = new Dictionary<string, List<string[]>>();
				string f = Path.Combine(EngineHost.AssetsRoot, "Views.txt");
				foreach (string line in File.Exists(f) ? File.ReadAllLines(f) : new string[0])
				{
					string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if (w.Length < 3 || w[0].StartsWith("#")) continue;
					string key = w[0] + "/" + w[1].Trim('/');
					if (!s_Rules.ContainsKey(key)) s_Rules[key] = new List<string[]>();
					s_Rules[key].Add(w);
				}
			}
			string path = go.m_Name;
			for (Transform t = go.m_Transform.m_Parent; t != null; t = t.m_Parent)
			{
				if (t.m_GameObject.m_Prefab != null)
				{
					List<string[]> r;
					return s_Rules.TryGetValue(t.m_GameObject.m_Prefab + "/" + path, out r) ? r : null;
				}
				path = t.m_GameObject.m_Name + "/" + path;
			}
			return null;
		}

		static bool Has(List<string[]> rules, string what)
		{
			return rules != null && rules.Exists(w => w[2] == what);
		}

		// Whether a child the placeholder makes starts hidden.
		internal static bool StartsHidden(GameObject child) { return Has(Rules(child), "hidden"); }

		// The components a child the placeholder made holds from the start.
		internal static void AddParts(GameObject child)
		{
			List<string[]> rules = Rules(child);
			if (rules != null)
			{
				foreach (string[] w in rules)
				{
					if (w[2] == "input" && w.Length > 3)
						child.GetComponent<InputField>().textComponent = child.m_Transform.Find(w[3]).GetComponent<Text>();
					else if (w[2] == "limit" && w.Length > 3)
						child.GetComponent<InputField>().characterLimit = int.Parse(w[3]);
					else if (w[2] == "group")
						child.GetComponent<ToggleGroup>();
					else if (w[2] == "size" && w.Length > 4)
						((RectTransform)child.m_Transform).sizeDelta = new Vector2(float.Parse(w[3]), float.Parse(w[4]));
					else if (w[2] == "scroll" && w.Length > 3)
						child.GetComponent<ScrollRect>().content = child.m_Transform.Find(w[3]) as RectTransform;
					else if (w[2] == "range" && w.Length > 4)
					{
						Slider s = child.GetComponent<Slider>();
						s.minValue = float.Parse(w[3]);
						s.maxValue = float.Parse(w[4]);
					}
					else if (w[2] == "children")
						for (int i = 3; i < w.Length; i++) child.m_Transform.Find(w[i]);
				}
			}
			Transform parent = child.m_Transform.m_Parent;
			string[] g = parent != null ? Rules(parent.m_GameObject)?.Find(w => w[2] == "group") : null;
			if (g != null && (g.Length == 3 || Array.IndexOf(g, child.m_Name, 3) >= 0))
				child.GetComponent<Toggle>().group = parent.m_GameObject.GetComponent<ToggleGroup>();
		}
	}
}
