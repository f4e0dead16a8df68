/// <summary>
/// Plays a UI sound given by its ConfigSSceneSound id.
/// </summary>
public static class UISoundPlayer
{
    public static void Play(int soundId)
    {
        SceneSoundInfo line = ConfigManager.GetConfig<ConfigSSceneSound>().GetLine(soundId);
        if (line != null)
        {
            AudioManager.PlayUISound(line.Sound);
        }
    }
}
