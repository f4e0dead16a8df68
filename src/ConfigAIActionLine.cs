/*
 * Serializable row of AI action settings: id, type, client timings, numeric parameters, effects,
 * animation, sounds and a shake id.
 */
using System;

[Serializable]
public class ConfigAIActionLine
{
    public int ID;

    public string Type;

    public int[] ClientTime;

    public float[] Params;

    public string Effect;

    public int EffectAttach;

    public string Animation;

    public string AniEffect;

    public string[] ActionSound;

    public float ActionSoundRange;

    public int ShakeID;
}
