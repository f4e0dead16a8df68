/// <summary>
/// One clip of a play sequence; playVersion is set by the service when the sequence is queued.
/// </summary>
public class AudioTask
{
    public string clipName;
    public float volume = 1f;
    public bool loop;
    public int playVersion;
}
