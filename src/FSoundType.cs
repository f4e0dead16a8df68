/// <summary>
/// What an FSound holds; only audio clips are played.
/// </summary>
public enum FSoundType
{
    AudioClip,
}
