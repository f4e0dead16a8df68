namespace 졶
{
	/// <summary>
	/// Chat word check under the name the obfuscated code uses; the word list is Common.WordFilter's.
	/// </summary>
	internal static class 젙
	{
		/// <summary>True when the text holds a forbidden word.</summary>
		public static bool 정(string text)
		{
			return Common.WordFilter.IsViolation(text);
		}
	}
}
