/// <summary>
/// Plain data holders for attributes, mall prices and discounts with their money type and time
/// window, and robot entries; they carry no logic.
/// </summary>
public class AttrInfo
{
    public int id;
    public float value;
}
public class ItemMallPrice
{
    public float time;
    public int price;
    public EnumMoneyType type;
}
public class RobotInfo
{
    public string lvl;
    public int num;
}
public class MallCostData
{
    public EnumMoneyType moneytype;
    public int price;
}
public class MallDiscountData
{
    public long startTime;
    public long endTime;
    public int price;
    public EnumMoneyType moneytype;
}
