/*
 * Holds a static list of sound definitions. Each FSoundDef adds itself to the list in Awake and
 * removes itself in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public static class FSoundManager
{
    public static void Play(string soundDef)
    {
    }

    public static void Stop(string soundDef)
    {
    }

    private static List<FSoundDef> mSoundDefs = new List<FSoundDef>();
    public static void AddSoundDef(FSoundDef soundDef)
    {
        mSoundDefs.Add(soundDef);
    }

    public static void RemoveSoundDef(FSoundDef soundDef)
    {
        mSoundDefs.Remove(soundDef);
    }
}
