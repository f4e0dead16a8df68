namespace 졶
{
	/// <summary>
	/// Smallest stand-in for the class that holds item type names under hidden names (MallGoodsItem
	/// compares ConfigItemLine.Type and SubType with them). It decodes nothing and names no type:
	/// each is null, so no item matches one.
	/// </summary>
	internal static class 졀
	{
		// Sub types drawn at 70% scale in the mall.
		public static readonly string 젣젳;
		public static readonly string 젣젫;
		public static readonly string 젣제;
		// Types whose ownership is read from the depot.
		public static readonly string 젣좇;
		public static readonly string 젣졯;
	}
}
