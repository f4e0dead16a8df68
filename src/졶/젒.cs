namespace 졶
{
	/// <summary>
	/// The click listener under the name the obfuscated code uses: UIEvents.ClickListener.
	/// </summary>
	internal class 젒 : UIEvents.ClickListener
	{
	}
}
