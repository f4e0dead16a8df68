using System;
/// <summary>
/// 礼包
/// </summary>
[Serializable]
public class ConfigGiftBagLine
{
    public int ID;
    public string Name;
    public ItemInfo[] GiftList;
}
/// <summary>
/// 礼包
/// </summary>
public class ConfigGiftBag : ConfigBase<ConfigGiftBagLine>
{
    /// <summary>
    /// Rows are keyed by ID.
    /// </summary>
    private ConfigGiftBag() : base("ID"){}
}
