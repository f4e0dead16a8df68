/// <summary>
/// State of one accumulative recharge gift: recharged too little, gift to get, gift got.
/// </summary>
public enum ACCUMULATIVE_RECHARGE_STATE
{
    ACC_NOT_ENOUGH,
    ACC_HAS_GIFT,
    ACC_GETTED_GIFT,
}
