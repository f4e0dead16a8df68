/// <summary>
/// The announcer's cues, each played by its clip name as a fight UI voice.
/// </summary>
public class AudioVoice
{
    public void jpush_game_start()
    {
        AudioManager.PlayFightUIVoice("jpush_game_start");
    }
}
