/*
 * Handles a pushed config-sheet message. It reloads the weapon skin config when the file name
 * matches and then broadcasts a refresh event. A tip is shown for every message, whatever its
 * name.
 */
using UnityEngine;

/// <summary>
/// 重加载配置文件
/// </summary>
public class CSVFileReceive : MonoBehaviour
{
    void Start()
    {

    }
    static void Toc_csv_receive(CDict proto)
    {
        string filename = proto.Str("filename", "");
        string filetext = proto.Str("filetext", "");
        if (filename == "ConfigWeaponSkin")
        {
            ConfigItemWeaponSkin itemCfg = ConfigManager.GetConfig<ConfigItemWeaponSkin>();
            itemCfg.Load(filetext);
            GameDispatcher.Dispatch("tool_update_weapon_config_reference");
        }
        GameDispatcher.Dispatch<string, Color, int>("ui_tip_info", "Configuration sheet updated", Color.blue, 20);
    }
}
