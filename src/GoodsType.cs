/// <summary>
/// Shop types of ConfigMall rows (GetMallLine's shop_type): weapon skins.
/// </summary>
public static class GoodsType
{
    public const int WEAPONG_SKIN = 12;
}
