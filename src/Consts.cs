/// <summary>
/// Item type names the screens compare ConfigItemLine.Type and SubType with.
/// </summary>
public static class Consts
{
    /// <summary>
    /// Type of the gift bags, and SubType of the gift bags that hold runes (using one opens the
    /// rune screen).
    /// </summary>
    public const string s_Item_Type = ConfigItemLine.TYPE_GIFT;
    public const string s_Item_Subtype_Gift = "RUNE";

    /// <summary>
    /// SubType of the experience cards.
    /// </summary>
    public const string s_item_subtype_exp = ConfigItemLine.SUBTYPE_EXPERIENCE_CARD;
}
