/*
 * Waits until every step id listed in Target is present in 좂졞, then calls 졑.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace 졟
{
	internal class GuideCheckStep : 졶.졍
	{
		int[] m_steps;

		protected override void 졶()
		{
			// Target "3;5" becomes {3, 5}; int.Parse throws on an empty or non-numeric entry, such
			// as one left by a trailing ';'.
			string[] steps = 좂좇.Target.Split(';');
			m_steps = new int[steps.Length];
			for (int i = 0; i < steps.Length; i++)
			{
				m_steps[i] = int.Parse(steps[i]);
			}
		}

		protected override void 졟()
		{
		}

		protected override void Update()
		{
			// With 좂졞 = {5, 3, 9} both ids are found and 졑 runs; with {3} the search stops at 5.
			bool complete = true;
			for (int i = 0; i < m_steps.Length; i++)
			{
				bool found = false;
				for (int j = 0; j < 좂졞.Count; j++)
				{
					if (m_steps[i] == 좂졞[j])
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					complete = false;
					break;
				}
			}

			if (complete)
			{
				졑();
			}
		}
	}
}
