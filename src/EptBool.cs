/*
 * Keeps a bool inside an EptInt as a random nonzero number for true and 0 for false.
 */
using System;
using UnityEngine;

public struct EptBool : IEpt
{
    private EptInt value;

    internal bool Get()
    {
        // Any nonzero value is true; a default struct decodes to 0, so it reads false.
        return value != 0;
    }

    internal void Set(bool a)
    {
        // Random.Range with int bounds excludes the maximum, so true is stored as 1 to MaxKey - 1
        // and never as 0.
        value = a ? UnityEngine.Random.Range(1, 졶.EptCipher.MaxKey) : 0;
    }

    public static implicit operator bool(EptBool s)
    {
        return s.Get();
    }
    public static implicit operator EptBool(bool v)
    {
        EptBool ret = new EptBool();
        ret.Set(v);
        return ret;
    }

    public long GetLong()
    {
        // Returns the decoded number, which changes with each assignment of true.
        return value.GetLong();
    }
}
