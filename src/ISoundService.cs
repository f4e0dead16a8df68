/// <summary>
/// One named sound channel of SoundManager (background, speech, effects, UI).
/// </summary>
public interface ISoundService
{
    bool playable { get; set; }
    bool mute { get; set; }
    void Update();
    void Play();
    void Stop();
    void Pause();
    void UnPause();
    void Clear();
}
