using System;

/// <summary>
/// Fields have no initializers, so any the loader leaves unset stay 0, false or null.
/// </summary>
[Serializable]
public class ConfigMallLine
{
    public int ID;
    public int ItemId;
    public string Name;
    public string Icon;
    public string Type;
    public string SubType;
    public int ShopType;
    public int HeroId;
    /// <summary>
    /// MoneyType is an enum, so a stored value must match a member of EnumMoneyType.
    /// </summary>
    public EnumMoneyType MoneyType;
    public MallCostData[] CostGroup;
    public MallDiscountData[] DiscountGroup;
    public float Discount;
    public int DiscountStartTime;
    public int DiscountEndTime;
    /// <summary>
    /// The start and end times are plain ints in pairs; this type attaches no unit or check to
    /// them.
    /// </summary>
    public int SaleStartTime;
    public int SaleEndTime;
    public int NewStartTime;
    public int NewEndTime;
    public int HotStartTime;
    public int HotEndTime;
    public int TopIndex;
    public int NormalIndex;
    public bool IsNew;
    public bool IsInNewHero;
    public bool IsInNewSkin;
    public int LimitAmount;
    public int LimitTime;
    public int UnlockLevel;
    public int UnlockVipLevel;
}
