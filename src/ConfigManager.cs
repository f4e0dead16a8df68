/*
 * Loads every config asset from the Config resource set and serves the results by name or type.
 * LoadAllConfig decrypts each asset's text with AesSecret, creates the ScriptableObject type named
 * like the asset, lets it parse the text, and stores it under that name. GetConfig, Clear and
 * ClearAll then work on that dictionary, so they need LoadAllConfig's callback to have run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ConfigManager
{
    static Dictionary<Type, string> m_configNameDic = new Dictionary<Type, string>();
    /// <summary>
    /// Stays null until the first load completes, so GetConfig and Clear must not run before that.
    /// </summary>
    static Dictionary<string, IConfig> m_configDic = null;

    #region  加载所有脚本的方法
    public static void LoadAllConfig(Action callBack)
    {
		DateTime time = DateTime.Now;
        ResourceManager.LoadConfigs("Config", (obj) =>
        {
            // Each load starts a new dictionary, and Add below throws if two assets share a name.
            m_configDic = new Dictionary<string, IConfig>();

            for (int i = 0; i < obj.Length; i++)
            {
                string strName = obj[i].name;

                // Only assets whose name starts with Config and resolves through Type.GetType
                // become entries; all others are skipped.
                if (strName.StartsWith("Config") && System.Type.GetType(strName) != null)
                {
                    IConfig configItem = ScriptableObject.CreateInstance(System.Type.GetType(strName)) as IConfig;

                    string content = AesSecret.DecryptString(obj[i].ToString());
                    configItem.Load(content);

                    m_configDic.Add(strName, configItem);
                }
            }
			Debug.Log ("配置加载时间(ms)：" + (DateTime.Now - time).TotalMilliseconds);

            if (callBack != null)
                callBack();
        });
    }

    public static void VerifyConfigFile()
    {
        ResourceManager.LoadConfigs("Config", (obj) =>
        {
            
        });
    }

    #endregion
    #region 存档操作方法
    public static void SaveConfigToResources<TConfig>() where TConfig : class, IConfig
    {
    }

    public static void SaveAllConfigToResources()
    {

    }
    #endregion

    private static string GetName<T>()
    {
        Type type = typeof(T);
        // The key is the type's ToString result, cached per type, so a lookup hits only when it
        // equals an asset name used at load.
        if (!m_configNameDic.ContainsKey(type))
        {
            m_configNameDic.Add(type, type.ToString());
        }
        return m_configNameDic[type];
    }

    public static TConfig GetConfig<TConfig>() where TConfig : class, IConfig
    {
        string strConfigName = GetName<TConfig>();
        if (!m_configDic.ContainsKey(strConfigName))
        {
            return default(TConfig);
        }
        return m_configDic[strConfigName] as TConfig;
    }


    public static IConfig GetConfig(string configName)
    {
        if (!m_configDic.ContainsKey(configName))
        {
            return null;
        }
        return m_configDic[configName];
    }

    public static void Clear<TConfig>() where TConfig : class, IConfig
    {
        string strConfigName = GetName<TConfig>();
        if (m_configDic.ContainsKey(strConfigName))
        {
            m_configDic[strConfigName].Clear();
            m_configDic.Remove(strConfigName);
        }
    }
    public static void ClearAll()
    {
        if (m_configDic == null)
            return;

        foreach (var item in m_configDic)
        {
            item.Value.Clear();
        }

        m_configDic.Clear();
    }

    public static Dictionary<string, IConfig> ConfigDic
    {
        get { return m_configDic; }
    }
}
