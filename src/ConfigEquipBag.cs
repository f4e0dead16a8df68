/*
 * Row layout and table for bag purchases, keyed by BagId, each with a currency type and a price.
 */
using System;
/// <summary>
/// 背包购买的行结构
/// </summary>
[Serializable]
public class ConfigEquipBagLine {
	public int   BagId     ;
	public EnumMoneyType   MoneyType;
	public int   Price    ;
}
//背包购买
public class ConfigEquipBag : ConfigBase<ConfigEquipBagLine> {

	private ConfigEquipBag() : base("BagId") {}
}
