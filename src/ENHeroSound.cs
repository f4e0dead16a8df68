/// <summary>
/// Groups of a hero's scene sounds (ConfigSSceneSound.GroupId).
/// </summary>
public enum ENHeroSound
{
    FALL_DOWN = 1,
}
