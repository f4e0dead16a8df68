namespace 졶
{
	/// <summary>
	/// Smallest stand-in for the class that hides this code's strings: it decodes nothing. 졅()
	/// stands for a hidden directory prefix; here it gives an empty one, so the files it prefixes
	/// are read and written relative to the working directory.
	/// </summary>
	internal static class 젴
	{
		public static string 졅()
		{
			return string.Empty;
		}
	}
}
