using UnityEngine;

/// <summary>
/// Weight is relative: a sound's chance is its Weight divided by the sum over all candidate sounds.
/// </summary>
public class FSound
{
    /// <summary>
    /// Audio clip,sprite sheet or prefab.
    /// </summary>
    public FSoundType Type;

    /// <summary>
    /// Sound name. Use this name to play a sound.
    /// </summary>
    public string SoundName;

    /// <summary>
    /// Sound clip.
    /// </summary>
    public AudioClip clip;

    /// <summary>
    /// Weight that determines how likely a sound is to be chosen.
    /// </summary>
    public int Weight = 100;

}
