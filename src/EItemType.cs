/// <summary>
/// Values of ConfigItemLine.Type for the kinds whose reward entries show the item's own name.
/// </summary>
public static class EItemType
{
    public const string DEBRIS = "DEBRIS";
    public const string NoConsumed = "NOCONSUMED";
    public const string GIFT = ConfigItemLine.TYPE_GIFT;
    /// <summary>
    /// The battle supply items, which daily missions leave out of their reward list.
    /// </summary>
    public const string Supply = "SUPPLY";
}
