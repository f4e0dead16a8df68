/// <summary>
/// An item shown in an icon render: its config line, the server item (id and count), whether it
/// is selected, a name shown instead of the config name, and extra data of the caller's.
/// </summary>
public class CDItemData
{
    public ConfigItemLine info;
    public p_item sdata;
    public bool selected;
    public string overrideName;
    public object extend;

    public CDItemData(int itemId)
    {
        info = ItemDataManager.GetItem(itemId);
        sdata = new p_item();
        sdata.item_id = itemId;
        sdata.item_cnt = 1;
    }

    /// <summary>
    /// The quality (frame) of the item: its rare type, 0 without config.
    /// </summary>
    public int GetQuality()
    {
        return info != null ? info.RareType : 0;
    }
}
