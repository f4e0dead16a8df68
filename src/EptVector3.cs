/*
 * Keeps a Vector3 as three components, each encrypted like EptFloat with one shared random key,
 * and builds a new Vector3 on each read.
 */
using UnityEngine;

public struct EptVector3 : IEpt
{
    private long encryptedX;
    private long encryptedY;
    private long encryptedZ;
    private int key;
    private bool initialized;

    internal Vector3 Get()
    {
        if (!initialized)
        {
            // A default struct is first stored as zero, which picks its key.
            Set(Vector3.zero);
        }
        return new Vector3(졶.EptCipher.Decrypt(encryptedX, key), 졶.EptCipher.Decrypt(encryptedY, key), 졶.EptCipher.Decrypt(encryptedZ, key));
    }

    internal void Set(Vector3 a)
    {
        initialized = true;
        if (key == 0)
        {
            // The key is picked once and then shared by all three axes on every later Set.
            key = UnityEngine.Random.Range(1, 졶.EptCipher.MaxKey);
        }
        // Each axis goes through the same float-to-double XOR, so decoding returns the exact input
        // floats.
        encryptedX = 졶.EptCipher.Encrypt(a.x, key);
        encryptedY = 졶.EptCipher.Encrypt(a.y, key);
        encryptedZ = 졶.EptCipher.Encrypt(a.z, key);
    }

    public static implicit operator Vector3(EptVector3 ept)
    {
        return ept.Get();
    }
    public static implicit operator EptVector3(Vector3 v)
    {
        EptVector3 ret = new EptVector3();
        ret.Set(v);
        return ret;
    }

    public override string ToString()
    {
        return Get().ToStrFloat();
    }

    public float x
    {
        get
        {
            // Each axis property decodes the whole vector and returns one component.
            if (!initialized) Set(Vector3.zero);
            return Get().x;
        }
    }

    public float y
    {
        get
        {
            if (!initialized) Set(Vector3.zero);
            return Get().y;
        }
    }

    public float z
    {
        get
        {
            if (!initialized) Set(Vector3.zero);
            return Get().z;
        }
    }

    public long GetLong()
    {
        // The sum of all three encrypted bit patterns depends on the key, so equal vectors with
        // different keys give different results.
        return encryptedX + encryptedY + encryptedZ;
    }
}
