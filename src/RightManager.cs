/*
 * Keeps a static table from user-category names to the rights each one may use. Init clears the
 * table and registers the pairs, and Has then passes only when every requested right is present
 * with a positive value. The system user skips the table, an unknown or null user fails, and a
 * known user asked for no rights passes.
 */
using System.Collections.Generic;

/// <summary>
/// 定义所有功能权限类别名
/// </summary>
public static class RightManager
{
    public const string USER_HERO_CARD_SUPER = "user_hero_card_super";
    public const string USER_HERO_CARD_LEGEND = "user_hero_card_legend";
    public const string USER_SYSTEM = "user_system";

    // 阵型权限定义
    public const string RIGHT_MOTION_DOU_WA      = "right_motion_dou_wa";

    public static void Init()
    {
        m_allRightDic.Clear();

        // 配置各功能拥有的权限 如：英雄卡英雄权限
        Add(USER_HERO_CARD_SUPER     , RIGHT_MOTION_DOU_WA);
        Add(USER_HERO_CARD_LEGEND    , RIGHT_MOTION_DOU_WA);
    }

    /// <summary>
    /// 是否有该权限
    /// </summary>
    public static bool Has(string userName, params string[] rights)
    {
        // 如系统指令的可以拥有所有权限
        if (userName == USER_SYSTEM)
        {
            return true;
        }

        if (userName == null || !m_allRightDic.ContainsKey(userName))
        {
            return false;
        }

        User user = m_allRightDic[userName];
        Dictionary<string,Right> map = user.m_rightMap;
        for (int i = 0; i < rights.Length; i++)
        {
            if (!map.ContainsKey(rights[i]) || !map[rights[i]].IsOk)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 添加需求权限
    /// </summary>
    static void Add(string userName, params string[] rights)
    {
        User user;
        // Creates the user on first mention and skips rights already listed, so duplicate pairs or
        // repeated Init calls leave one entry each; new rights get the value 1, which IsOk treats
        // as granted.
        if (!m_allRightDic.ContainsKey(userName))
        {
            user = new User() { m_userName = userName };
            m_allRightDic.Add(user.m_userName, user);
 
        }
        else
        {
            user = m_allRightDic[userName];
        }

        for (int i = 0; i < rights.Length; i++)
        {
            string rightName = rights[i];
            //需求块集合中没有该权限，则添加
            if (!user.m_rightMap.ContainsKey(rightName))
            {
                Right right = new Right() { m_right = 1, m_rightName = rightName };
                user.m_rightMap.Add(rightName, right);
            }
        }
    }

    /// <summary>
    /// Filled only by Init, so until it runs Has returns false for every user except the system
    /// one.
    /// </summary>
    static Dictionary<string, User> m_allRightDic               = new Dictionary<string, User>();


    class User
    {
        public string m_userName;
        public Dictionary<string,Right> m_rightMap = new Dictionary<string, Right>();
    }

    /// <summary>
    /// 权限
    /// </summary>
    class Right
    {
        public string m_rightName;
        public int m_right; 

        public bool IsOk
        {
            get
            {
                // Any positive m_right grants the right; 0 or a negative value denies it.
                if (m_right > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

}
