/*
 * Keeps a float as the bits of its double value XORed with a random per-value key, so the plain
 * number is never stored.
 */
using UnityEngine;

public struct EptFloat : IEpt
{
    private long encrypted;
    private int key;
    /// <summary>
    /// Tells a default struct apart from a stored zero; Get stores 0 first when nothing was set.
    /// </summary>
    private bool initialized;

    internal float Get()
    {
        if (!initialized)
            Set(0);
        return 졶.EptCipher.Decrypt(encrypted, key);
    }

    internal void Set(float value)
    {
        initialized = true;
        // The key is chosen once, and later Sets keep it.
        if (key == 0)
        {
            key = Random.Range(1, 졶.EptCipher.MaxKey);
        }
        // Widening a float to double is exact, so Decrypt's cast back returns the same float.
        encrypted = 졶.EptCipher.Encrypt(value, key);
    }

    public static implicit operator float(EptFloat s)
    {
        return s.Get();
    }
    public static implicit operator EptFloat(float v)
    {
        EptFloat ret = new EptFloat();
        ret.Set(v);
        return ret;
    }

    public override string ToString()
    {
        return Get().ToString();
    }

    public long GetLong()
    {
        // Returns the encrypted bits, so the result depends on the key and not only on the value.
        return encrypted;
    }
}
