using UnityEngine;

/// <summary>
/// Settings kept on this device (PlayerPrefs), read once by Init at start-up.
/// </summary>
public static class LocalSetting
{
    private const string KEY_GAME_FPS = "local_game_fps";
    private const string KEY_SHOW_GM_PANEL = "local_show_gm_panel";
    private const string KEY_PANEL_ACTIVE = "local_panel_active";

    /// <summary>
    /// Frame rate the game asks for.
    /// </summary>
    public static int GameFps = 30;

    /// <summary>
    /// Whether the GM panel is added to the driver.
    /// </summary>
    public static bool ShowGmPanel;

    /// <summary>
    /// Whether the UI canvas is shown; Driver keeps the root canvas in step with it.
    /// </summary>
    public static bool PanelActive = true;

    public static void Init()
    {
        GameFps = PlayerPrefs.GetInt(KEY_GAME_FPS, GameFps);
        ShowGmPanel = PlayerPrefs.GetInt(KEY_SHOW_GM_PANEL, 0) != 0;
        PanelActive = PlayerPrefs.GetInt(KEY_PANEL_ACTIVE, 1) != 0;
    }
}
