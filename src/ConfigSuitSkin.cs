/*
 * Defines suit skin rows tying a hero to a set of skin items plus stat bonuses, and finds suits by
 * a single item or by a whole item set. Both lookups scan the ConfigSuitSkin table in order and
 * return the first match or null.
 */
using System;

[Serializable]
public class ConfigSuitSkinLine
{
    public int ID;
    public int HeroID;
    public int[] Items;
    public string[] propDesc;
    public EptFloat BaseDamagePro;
    public EptFloat SkillDamagePro;
    public EptFloat FireCDCut;
    public EptFloat SkillCDCut;
    public EptFloat AddPowerSpeed;
    public EptFloat MaxHPPro;
    public EptFloat BaseDamageCut;
    public EptFloat VampireRate;
    public EptFloat CurePromote;
    public EptFloat MoveSpeedPro;
    public EptFloat HeadDamagePro;
    public EptFloat ReloadTimeCut;
    public EptFloat StabilityPro;
}

public class ConfigSuitSkin : ConfigBase<ConfigSuitSkinLine>
{
    private ConfigSuitSkin() : base("ID") { }

    /// <summary>
    /// 找到对应购买的套装皮肤
    /// </summary>
    public static ConfigSuitSkinLine FindSuitBuyItem(int itemId)
    {
        ConfigSuitSkinLine[] configSuitSkins = ConfigManager.GetConfig<ConfigSuitSkin>().m_dataArr;
        for (int i = 0; i < configSuitSkins.Length; ++i)
        {
            // Any suit listing the item matches, so an item in two suits resolves to the earlier
            // row.
            if (Util.ArrayContain(configSuitSkins[i].Items, itemId))
            {
                return configSuitSkins[i];
            }
        }

        return null;
    }

    public static ConfigSuitSkinLine FindSuit(int heroID, int[] skinItmes)
    {
        foreach (var item in ConfigManager.GetConfig<ConfigSuitSkin>().m_dataArr)
        {
            // Rows for other heroes or with a different item count are skipped before the full
            // array comparison.
            if (item.HeroID != heroID || item.Items.Length != skinItmes.Length)
            {
                continue;
            }

            if (GameUtil.ArrayIsEqual(skinItmes, item.Items))
            {
                return item;
            }
        }

        return null;
    }
}
