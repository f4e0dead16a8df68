/*
 * Queries the mall rows in m_dataArr by item, shop type, hero, skin or weapon category, and
 * promotion time window. Most queries check the row's UnlockVipLevel and UnlockLevel against the
 * current user's vip_level and level, read from ModelManager.Instance.UserData for each row;
 * GetNewHero and GetNewSkin do not. Single-row lookups return the first match in array order, or
 * null if there is none. List lookups also require ItemDataManager.IsSale and return a new array,
 * which is empty when nothing matches.
 */
using System;
using System.Collections.Generic;

public class ConfigMall : ConfigBase<ConfigMallLine> {
    private ConfigMall() : base("ID")
    {
    }

    /// <summary>
    /// Finds the first unlocked row whose ItemId equals code and whose ShopType equals shop_type. A
    /// shop_type of -1 matches any shop, and the default 0 matches only ShopType 0 rows. Example:
    /// code 1001 with shop_type -1 returns the first unlocked row for item 1001 in any shop. A
    /// locked row is skipped, so a later unlocked row for the same item can still be returned.
    /// </summary>
    public ConfigMallLine GetMallLine(int code, int shop_type = 0)
    {
        ConfigMallLine result = null;
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].ItemId == code)
            {
                if (shop_type == -1 || this.m_dataArr[i].ShopType == shop_type)
                {
                    if (this.m_dataArr[i].UnlockVipLevel <= ModelManager.Instance.UserData.vip_level && this.m_dataArr[i].UnlockLevel <= ModelManager.Instance.UserData.level)
                    {
                        result = this.m_dataArr[i];
                        break;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Follows the same first-match and unlock rule as GetMallLine but without the item filter,
    /// with -1 again meaning any shop type.
    /// </summary>
    public ConfigMallLine GetMallLineByShopType(int shop_type = 0)
    {
        ConfigMallLine result = null;
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (shop_type == -1 || this.m_dataArr[i].ShopType == shop_type)
            {
                if (this.m_dataArr[i].UnlockVipLevel <= ModelManager.Instance.UserData.vip_level && this.m_dataArr[i].UnlockLevel <= ModelManager.Instance.UserData.level)
                {
                    result = this.m_dataArr[i];
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Considers only rows whose ShopType is 10 and returns the first unlocked one whose HeroId
    /// equals heroId.
    /// </summary>
    public ConfigMallLine GetHeroMallLineByHeroId(int heroId)
    {
        ConfigMallLine result = null;
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].ShopType == 10 && this.m_dataArr[i].HeroId == heroId && this.m_dataArr[i].UnlockVipLevel <= ModelManager.Instance.UserData.vip_level && this.m_dataArr[i].UnlockLevel <= ModelManager.Instance.UserData.level)
            {
                result = this.m_dataArr[i];
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Collects, in array order, every row whose Type is exactly "ROLE" and whose ShopType is 11,
    /// provided IsSale accepts it and the user has unlocked it.
    /// </summary>
    public ConfigMallLine[] GetSkinMallLine()
    {
        List<ConfigMallLine> list = new List<ConfigMallLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].Type == "ROLE" && this.m_dataArr[i].ShopType == 11 && ItemDataManager.IsSale(this.m_dataArr[i]) && this.m_dataArr[i].UnlockVipLevel <= ModelManager.Instance.UserData.vip_level && this.m_dataArr[i].UnlockLevel <= ModelManager.Instance.UserData.level)
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Applies the same filters as GetSkinMallLine, but with Type "WEAPON" and ShopType 12.
    /// </summary>
    public ConfigMallLine[] GetWeaponMallLine()
    {
        List<ConfigMallLine> list = new List<ConfigMallLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].Type == "WEAPON" && this.m_dataArr[i].ShopType == 12 && ItemDataManager.IsSale(this.m_dataArr[i]) && this.m_dataArr[i].UnlockVipLevel <= ModelManager.Instance.UserData.vip_level && this.m_dataArr[i].UnlockLevel <= ModelManager.Instance.UserData.level)
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Applies the sale and unlock filters to a caller-chosen shop type, without checking Type.
    /// </summary>
    public ConfigMallLine[] GetItemsByShopType(int shoptype)
    {
        List<ConfigMallLine> list = new List<ConfigMallLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            if (this.m_dataArr[i].ShopType == shoptype && ItemDataManager.IsSale(this.m_dataArr[i]) && this.m_dataArr[i].UnlockVipLevel <= ModelManager.Instance.UserData.vip_level && this.m_dataArr[i].UnlockLevel <= ModelManager.Instance.UserData.level)
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Keeps rows whose New window contains the current timestamp, with both bounds inclusive. With
    /// NewStartTime 100 and NewEndTime 200, times 100 and 200 match and 201 does not.
    /// </summary>
    public ConfigMallLine[] GetNewRecoItem()
    {
        List<ConfigMallLine> list = new List<ConfigMallLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            ConfigMallLine line = this.m_dataArr[i];
            int nowTimeStamp = TimeUtil.GetNowTimeStamp();
            if (nowTimeStamp <= line.NewEndTime && nowTimeStamp >= line.NewStartTime && ItemDataManager.IsSale(this.m_dataArr[i]) && this.m_dataArr[i].UnlockVipLevel <= ModelManager.Instance.UserData.vip_level && this.m_dataArr[i].UnlockLevel <= ModelManager.Instance.UserData.level)
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Works like GetNewRecoItem, but tests HotStartTime and HotEndTime.
    /// </summary>
    public ConfigMallLine[] GetHotRecoItem()
    {
        List<ConfigMallLine> list = new List<ConfigMallLine>();
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            ConfigMallLine line = this.m_dataArr[i];
            int nowTimeStamp = TimeUtil.GetNowTimeStamp();
            if (nowTimeStamp <= line.HotEndTime && nowTimeStamp >= line.HotStartTime && ItemDataManager.IsSale(this.m_dataArr[i]) && this.m_dataArr[i].UnlockVipLevel <= ModelManager.Instance.UserData.vip_level && this.m_dataArr[i].UnlockLevel <= ModelManager.Instance.UserData.level)
            {
                list.Add(this.m_dataArr[i]);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Returns the first row with IsInNewHero set, ignoring sale and unlock state, or null if no
    /// row has it set.
    /// </summary>
    public ConfigMallLine GetNewHero()
    {
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            ConfigMallLine line = this.m_dataArr[i];
            if (line.IsInNewHero)
            {
                return line;
            }
        }
        return null;
    }

    /// <summary>
    /// Works like GetNewHero, but uses the IsInNewSkin flag.
    /// </summary>
    public ConfigMallLine GetNewSkin()
    {
        for (int i = 0; i < this.m_dataArr.Length; i++)
        {
            ConfigMallLine line = this.m_dataArr[i];
            if (line.IsInNewSkin)
            {
                return line;
            }
        }
        return null;
    }
}
