using System;

/// <summary>
/// Key-value settings keyed by Key; Load keeps the loaded table for the static readers.
/// </summary>
public class ConfigMisc : ConfigBase<ConfigMiscLine>
{
    private static ConfigMisc m_config;

    private ConfigMisc() : base("Key")
    {
    }

    /// <summary>
    /// Called once the tables are loaded.
    /// </summary>
    public static void Load()
    {
        m_config = ConfigManager.GetConfig<ConfigMisc>();
    }

    /// <summary>
    /// ValueInt of the row, 0 when the key is missing.
    /// </summary>
    public static int GetInt(string key)
    {
        ConfigMiscLine line = m_config.GetLine(key);
        return line != null ? line.ValueInt : 0;
    }

    /// <summary>
    /// ValueStr of the row, null when the key is missing.
    /// </summary>
    public static string GetValue(string key)
    {
        ConfigMiscLine line = m_config.GetLine(key);
        return line != null ? line.ValueStr : null;
    }
}
