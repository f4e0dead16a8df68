/// <summary>
/// Event names under GameEvent: SGameEvent's, and the UI refresh events the screens listen for.
/// </summary>
public class GameEvent : SGameEvent
{
    public const string UI_BUBBLE_CHANGE = "ui_bubble_change";
    public const string UI_SHOP_ITEM_DATA_UPDATE = "ui_shop_item_data_update";
    public const string UI_RUNE_ITEM_DATA_UPDATE = "ui_rune_item_data_update";
    public const string UI_CREATE_PANEL_BATTLE = "ui_create_panel_battle";
}
