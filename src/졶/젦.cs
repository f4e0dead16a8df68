using System.Collections.Generic;

namespace 졶
{
	/// <summary>
	/// A chat text pattern for the repeat check in ChatHandler: sampled character positions (졫제),
	/// the characters found there (졫젯) and how often the pattern was seen (졫졚).
	/// </summary>
	internal class 젦
	{
		const int SampleCount = 5;

		public Dictionary<int, int> 졫제;
		public Dictionary<int, char> 졫젯;
		public int 졫졚;

		/// <summary>
		/// Up to five positions spread evenly over the text, all inside it.
		/// </summary>
		public static Dictionary<int, int> 졶(string text)
		{
			Dictionary<int, int> positions = new Dictionary<int, int>();
			int count = System.Math.Min(SampleCount, text.Length);
			for (int i = 0; i < count; i++)
			{
				positions.Add(i, i * text.Length / count);
			}
			return positions;
		}
	}
}
