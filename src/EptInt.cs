/*
 * Keeps an int XORed with a random per-value key and decodes it on each read.
 */
using UnityEngine;

public struct EptInt : IEpt
{
    private int encrypted;
    private int key;
    private bool initialized;

    internal int Get()
    {
        if (!initialized)
        {
            Set(0);
        }
        // XOR with the same key undoes itself: value 5 with key 3 is stored as 6, and 6 ^ 3 gives
        // 5.
        return 졶.EptCipher.Xor(encrypted, key);
    }
    internal void Set(int value)
    {
        initialized = true;
        encrypted = value;
        if (key == 0)
        {
            key = Random.Range(1, 졶.EptCipher.MaxKey);
        }
        // encrypted already holds the plain value, and it is XORed in place.
        졶.EptCipher.Xor(ref encrypted, key);
    }

    public static implicit operator int(EptInt s)
    {
        return s.Get();
    }
    public static implicit operator EptInt(int v)
    {
        EptInt ret = new EptInt();
        ret.Set(v);
        return ret;
    }

    public static EptInt operator ++ (EptInt v)
    {
        // Builds a new struct through Set, so the result gets a fresh key; v + 1 uses the implicit
        // conversion to int.
        EptInt ret = new EptInt();
        ret.Set(v + 1);
        return ret;
    }

    public static EptInt operator -- (EptInt v)
    {
        EptInt ret = new EptInt();
        ret.Set(v - 1);
        return ret;
    }

    public override string ToString()
    {
        return Get().ToString();
    }
    public long GetLong()
    {
        // Returns the plain decoded value, not the stored bits.
        return Get();
    }
}
