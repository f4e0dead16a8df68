/*
 * Defines item table rows and the table classes that load them, each passing "ID" to ConfigBase.
 * ConfigItemLine holds the fields shared by the row classes derived from it, and each subclass
 * adds its own columns. Accessory rows look up their AddProps entries through
 * ConfigAccessoryQuality on first use and cache the result, which GetQuality then reads to grade a
 * value. The skin tables expose static filters that fetch the shared table through ConfigManager,
 * while the hero and other-item tables scan their own m_dataArr in table order.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

#region item
/// <summary>
/// Type and SubType are plain strings, so matching them against these constants is exact and
/// case-sensitive.
/// </summary>
public class ConfigItemLine
{    
    public const string TYPE_GIFT = "GIFTBAG";
    public const string TYPE_MATERIAL = "MATERIAL";
    public const string SUBTYPE_PARTS = "PARTS";
    public const string SUBTYPE_RENAME = "RENAMECARD";
    public const string SUBTYPE_EXPERIENCE_CARD = "EXPERIENCECARD";
    public const string SUBTYPE_EXCLUSIVE_CARD = "EXCLUSIVECARD";
    public const string SUBTYPE_MATERIAL_STUFF = "STUFF";
    public const string SUBTYPE_WEAPON1 = "WEAPON1";
    public const string SUBTYPE_WEAPON2 = "WEAPON2";

    public int ID;
    public string Type;
    public string DispName;
    public string Desc;
    public string Icon;

    public string UseType;
    public string[] SellGet; 
    public int Grade;
    public string SubType;
    public int RareType;
    public int AddRule;
    public string Param;
    public string MPModel;
    public string OPModel;

    public string GetMethodGoto;
    public string GetMethodDesc;
    public string BigIcon;
	public string GetWay;
	public string Goto;
}
#endregion

#region ConfigItemAccessories
[System.Serializable]
public class ConfigItemAccessoriesLine :ConfigItemLine
{
    public int Suit;
    public int Part;
    public string[] AddProps;
    public string[] DispProps;
    /// <summary>
    /// Filled by GetAddProp on its first call; null means not yet built, and once set it is never
    /// rebuilt, so later changes to AddProps are not seen.
    /// </summary>
    private ConfigAccessoryQualityLine[] _add_prop_data ;

    /// <summary>
    /// Builds one ConfigAccessoryQualityLine per AddProps entry by passing this row's ID and the
    /// entry to ConfigAccessoryQuality, in order, so index i here matches AddProps[i].
    /// </summary>
    public ConfigAccessoryQualityLine[] GetAddProp()
    {
        if (_add_prop_data == null)
        {
            List<ConfigAccessoryQualityLine> add_prop_data = new List<ConfigAccessoryQualityLine>();
            // With AddProps null or empty the cache becomes an empty array rather than null, so
            // the lookup is not retried.
            if (AddProps != null && AddProps.Length > 0)
            {
                ConfigAccessoryQuality config = ConfigManager.GetConfig<ConfigAccessoryQuality>();
                for (int i = 0; i < AddProps.Length; i++)
                {
                    // The returned entry may be null and is stored as is, which is why GetQuality
                    // checks each entry.
                    add_prop_data.Add(config.GetAddProp(ID,AddProps[i]));
                }
            }
            _add_prop_data = add_prop_data.ToArray();
        }
        return _add_prop_data;
    }

    /// <summary>
    /// 获取品质
    /// value :数值
    /// </summary>
    public int GetQuality(int value,int index = 0)
    {
        // Quality stays 0 unless a property exists at index; a negative index is clamped to 0, so
        // -2 reads the first property, and an index at or past the array length returns 0.
        int quality = 0;
        index = Math.Max(index, 0);
        var data = GetAddProp();

        if (data != null && index < data.Length && data[index] != null)
        {
            // The result comes wholly from that property row's own GetQuality for the given value.
            quality = data[index].GetQuality(value);
        }
        return quality;
    }
    /// <summary>
    /// Display name for Part, resolved through the static switch in ConfigItemAccessories.
    /// </summary>
    public string partTypeName
    {
        get
        {
            return ConfigItemAccessories.GetPartTypeName(Part);
        }
    }
}

/// <summary>
/// 配件
/// </summary>
public class ConfigItemAccessories : ConfigBase<ConfigItemAccessoriesLine>
{
    private ConfigItemAccessories() : base("ID") { }
    /// <summary>
    /// 获取部位名称
    /// </summary>
    public static string GetPartTypeName(int part)
    {
        // Parts 1 to 4 map to Muzzle, Foregrip, Clip and Scope; any other value, including 0,
        // returns the empty string.
        string name = "";
        switch (part)
        {
            case 1:
                name = "Muzzle";
                break;
            case 2:
                name = "Foregrip";
                break;
            case 3:
                name = "Clip";
                break;
            case 4:
                name = "Scope";
                break;
        }
        return name;
    }
    /// <summary>
    /// 获取品质, 策划配置的字段
    /// </summary>
    /// <param name="code">配件ID</param>
    /// <param name="value">属性值</param>
    /// <param name="prop_index">属性值的REF</param>
    /// <returns></returns>
    public int GetQuality(int code, int value, int prop_index = 0)
    {
        // An unknown code gives quality 0 instead of an exception; otherwise the row's GetQuality
        // does the index clamping and range checks.
        ConfigItemAccessoriesLine line = this.GetLine(code);
        if (null == line)
        {
            return 0;
        }
        return line.GetQuality(value, prop_index);
    }
}


#endregion

#region ConfigItemArmor
/// <summary>
/// 元甲
/// </summary>
[System.Serializable]
public class ConfigItemArmorLine : ConfigItemLine
{    
    public int SkillPvp;
    public int SkillPve;
}

public class ConfigItemArmor : ConfigBase<ConfigItemArmorLine>
{
    private ConfigItemArmor() : base("ID") { }
}
#endregion

#region ConfigItemBullet
public class ConfigItemBullet : ConfigBase<ConfigItemBulletLine>
{
    private ConfigItemBullet() : base("ID") { }
}
#endregion

#region ConfigItemChip
[System.Serializable]
public class ConfigItemChipLine : ConfigItemLine
{    
    public int ChipType;
    public AttrInfo[] Color;
    public int Star;
}

public class ConfigItemChip : ConfigBase<ConfigItemChipLine>
{
    private ConfigItemChip() : base("ID") { }
}

#endregion

#region ConfigItemGiftbag
/// <summary>
/// Giftbag rows extend ConfigItemOtherLine, not ConfigItemLine directly, and add RewardId as a
/// string.
/// </summary>
public class ConfigItemGiftbagLine : ConfigItemOtherLine
{
    public string RewardId;
}

public class ConfigItemGiftbag : ConfigBase<ConfigItemGiftbagLine>
{
    private ConfigItemGiftbag() : base("ID") { }
}
#endregion

#region ConfigItemHero
public class ConfigItemHeroLine : ConfigItemLine
{
    public int HeroId;
}

public class ConfigItemHero : ConfigBase<ConfigItemHeroLine>
{
    private ConfigItemHero() : base("ID") { }

    public ConfigItemHeroLine GetCfgByHeroId(int heroId)
    {
        // Linear scan returning the first row whose HeroId matches, or null; if several items
        // share a HeroId, only the earliest is ever returned.
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            if (m_dataArr[i].HeroId == heroId)
            {
                return m_dataArr[i];
            }
        }
        return null;
    }
}
#endregion

#region ConfigItemHeroSkin
[System.Serializable]
public class ConfigItemHeroSkinLine : ConfigItemLine
{
    public int HeroId;

    public string ModelFV;
    public string ModelTV;
    public string ModelHall;

	public Vector3 PosHall;
	public Vector3 RotHall;
	public float FovHall;

    public int WeaponSkin;
    public string[] DisplayInfo;
    public string[] PropList;
    public bool IsShow;
    public bool IsDefault;

    public EptFloat MoveSpeedPro; //Note 移动速度

    public EptFloat FireCDCut; //Note 射击速度

    public EptFloat HeadDamagePro; //Note 头部子弹伤害

    public EptFloat BaseDamagePro; //Note 一般攻击伤害

    public EptFloat SkillDamagePro; //Note 技能伤害

    public EptFloat BaseDamageCut; //Note 所受一般攻击伤害校正

    public EptFloat CureRecvPromote; //Note 受治疗道具效果

    public EptFloat VampireRate; //Note 吸血

    public EptFloat MaxHPPro; //Note 体力

    public EptFloat StabilityPro; //Note 稳定性

    public EptFloat SkillCDCut; //Note 技能冷却时间

    public EptFloat AddPowerSpeed; //Note 技力上限

    public EptFloat ReloadTimeCut; //Note 换弹时间
    public string[] SelectSoundFx;
    public string[] BuySoundFx;
}

public class ConfigItemHeroSkin : ConfigBase<ConfigItemHeroSkinLine>
{
    private ConfigItemHeroSkin() : base("ID") { }
    /// <summary>
    /// 获取英雄皮肤列表
    /// </summary>
    /// <param name="heroid"></param>
    /// <returns></returns>
    public static List<ConfigItemHeroSkinLine> GetHeroSkinList(int heroid)
    {
        // Being static, this reads the instance returned by ConfigManager; each call builds a new
        // list, but its elements are the shared table rows, so editing them changes the table.
        ConfigItemHeroSkinLine[] SkinData = ConfigManager.GetConfig<ConfigItemHeroSkin>().m_dataArr;

        List<ConfigItemHeroSkinLine> heroSkinList = new List<ConfigItemHeroSkinLine>();

        for (int i = 0; i < SkinData.Length; i++)
        {
            // Keeps only this hero's rows with IsShow set, default skins included, in table order.
            if (SkinData[i].HeroId == heroid && SkinData[i].IsShow )
            {
                heroSkinList.Add(SkinData[i]);
            }
        }

        return heroSkinList;
    }
    /// <summary>
    /// 返回展示的英雄皮肤列表。（优先预览用）
    /// </summary>
    /// <returns></returns>
    public static List<ConfigItemHeroSkinLine> GetHeroSkinListAll()
    {
        // Across all heroes, keeps shown skins but drops those marked IsDefault, unlike
        // GetHeroSkinList, which keeps defaults.
        ConfigItemHeroSkinLine[] SkinData = ConfigManager.GetConfig<ConfigItemHeroSkin>().m_dataArr;

        List<ConfigItemHeroSkinLine> heroSkinList = new List<ConfigItemHeroSkinLine>();

        for (int i = 0; i < SkinData.Length; i++)
        {
            if (SkinData[i].IsShow && !SkinData[i].IsDefault)
            {
                heroSkinList.Add(SkinData[i]);
            }
        }

        return heroSkinList;
    }
}
#endregion

#region ConfigItemOther

public class ConfigItemOther : ConfigBase<ConfigItemOtherLine>
{
    private ConfigItemOther() : base("ID") { }

    /// <summary>
    /// 获得某个类型的物品列表
    /// </summary>
    /// <param name="subtype"></param>
    /// <returns></returns>
    public List<ConfigItemOtherLine> GetItemListBySubType(string subtype)
    {
        List<ConfigItemOtherLine> list = new List<ConfigItemOtherLine>();
        for (int i = 0; i < m_dataArr.Length; i++)
        {
            // == is an ordinal string match, so a null subtype collects rows whose SubType is
            // null; no match returns an empty list, never null.
            if (m_dataArr[i].SubType == subtype)
            {
                list.Add(m_dataArr[i]);
            }
        }
        return list;
    }
}
#endregion

#region ConfigItemParts
[System.Serializable]
public class ConfigItemPartsLine : ConfigItemLine
{    
    public int MergeItem;
    public int MergeCost;
}

public class ConfigItemParts : ConfigBase<ConfigItemPartsLine>
{
    private ConfigItemParts() : base("ID") { }
}
#endregion

#region ConfigItemRole
public class ConfigItemRole : ConfigBase<ConfigItemRoleLine>
{
    private ConfigItemRole() : base("ID") { }
}
#endregion

#region ItemRune
[System.Serializable]
public class ConfigItemRuneLine : ConfigItemLine
{    
    public int BelongsRule; 
    public string Color;
    public int SellPrice;

    public EptFloat MoveSpeedPro; //Note 移动速度

    public EptFloat FireCDCut; //Note 射击速度

    public EptFloat HeadDamagePro; //Note 头部子弹伤害

    public EptFloat BaseDamagePro; //Note 一般攻击伤害

    public EptFloat SkillDamagePro; //Note 技能伤害

    public EptFloat BaseDamageCut; //Note 所受一般攻击伤害校正

    public EptFloat CureRecvPromote; //Note 受治疗道具效果

    public EptFloat VampireRate; //Note 吸血

    public EptFloat MaxHPPro; //Note 体力

    public EptFloat StabilityPro; //Note 稳定性

    public EptFloat SkillCDCut; //Note 技能冷却时间

    public EptFloat AddPowerSpeed; //Note 技力上限

    public EptFloat ReloadTimeCut; //Note 换弹时间
}

public class ConfigItemRune : ConfigBase<ConfigItemRuneLine>
{
    private ConfigItemRune() : base("ID") { }
}
#endregion

#region ConfigItemWeapon
public class ConfigItemWeapon : ConfigBase<ConfigItemWeaponLine>
{
    private ConfigItemWeapon() : base("ID") { }
}
#endregion

#region ConfigItemWeaponSkin
[System.Serializable]
public class ConfigItemWeaponSkinLine : ConfigItemLine
{
    public int HeroID;

    public int[] WeaponModels;
    public int WeaponModelHall;
    public string[] PropList;
    public bool IsShow;
    public bool IsDefault;

    public EptFloat MoveSpeedPro; //Note 移动速度

    public EptFloat FireCDCut; //Note 射击速度

    public EptFloat HeadDamagePro; //Note 头部子弹伤害

    public EptFloat BaseDamagePro; //Note 一般攻击伤害

    public EptFloat SkillDamagePro; //Note 技能伤害

    public EptFloat BaseDamageCut; //Note 所受一般攻击伤害校正

    public EptFloat CureRecvPromote; //Note 受治疗道具效果

    public EptFloat VampireRate; //Note 吸血

    public EptFloat MaxHPPro; //Note 体力

    public EptFloat StabilityPro; //Note 稳定性

    public EptFloat SkillCDCut; //Note 技能冷却时间

    public EptFloat AddPowerSpeed; //Note 技力上限

    public EptFloat ReloadTimeCut; //Note 换弹时间
}

public class ConfigItemWeaponSkin : ConfigBase<ConfigItemWeaponSkinLine>
{
    private ConfigItemWeaponSkin() : base("ID") { }
    /// <summary>
    /// 获取英雄皮肤列表
    /// </summary>
    /// <param name="heroid"></param>
    /// <returns></returns>
    public static List<ConfigItemWeaponSkinLine> GetHeroSkinList(int heroid)
    {
        // Same filtering as the hero skin table but on the HeroID field; returned rows are the
        // shared table objects.
        ConfigItemWeaponSkinLine[] SkinData = ConfigManager.GetConfig<ConfigItemWeaponSkin>().m_dataArr;

        List<ConfigItemWeaponSkinLine> heroSkinList = new List<ConfigItemWeaponSkinLine>();

        for (int i = 0; i < SkinData.Length; i++)
        {
            if (SkinData[i].HeroID == heroid && SkinData[i].IsShow)
            {
                heroSkinList.Add(SkinData[i]);
            }
        }

        return heroSkinList;
    }
    /// <summary>
    /// 返回展示的英雄皮肤列表。（优先预览用）
    /// </summary>
    /// <returns></returns>
    public static List<ConfigItemWeaponSkinLine> GetHeroSkinListAll()
    {
        ConfigItemWeaponSkinLine[] SkinData = ConfigManager.GetConfig<ConfigItemWeaponSkin>().m_dataArr;

        List<ConfigItemWeaponSkinLine> heroSkinList = new List<ConfigItemWeaponSkinLine>();

        for (int i = 0; i < SkinData.Length; i++)
        {
            // Shown, non-default weapon skins of every hero.
            if (SkinData[i].IsShow && !SkinData[i].IsDefault)
            {
                heroSkinList.Add(SkinData[i]);
            }
        }

        return heroSkinList;
    }
}
#endregion
