/// <summary>
/// Values of ConfigItemLine.Type (and SubType) that screens test for.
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
    /// <summary>
    /// Corps rewards (corps coin, decorations), shown only to members of a corps.
    /// </summary>
    public const string CORPS = "CORPS";
    /// <summary>
    /// Gems, and the SubTypes of the two diamond gems whose icon is shown tilted.
    /// </summary>
    public const string GEM = "GEM";
    public const string GEM_ACC_DIAMOND = "ACC_DIAMOND";
    public const string GEM_EXP_DIAMOND = "EXP_DIAMOND";
}
