/// <summary>
/// Sound types of the local hero's looping sounds (the type argument of PlaySoundFx/StopSoundFx).
/// </summary>
public enum EHeroMainSoundType
{
    HanzoBullFight = 2,
}
