/*
 * Keeps encrypted values in a static map by string id, along with a running checksum, code, stored
 * XORed with a random mask. Each SetValue, unless debug is set, adds the difference between the
 * new and old value's GetLong to code. GetCode sums the GetLong of all stored values, so the two
 * codes should match. GMTest and GetVtfCode compare or send them, and Reset empties the map and
 * sets the checksum back to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class VertificateUtil
{
    /// <summary>
    /// Chosen once when the type first initializes; code starts at 0 ^ random, which is the masked
    /// form of an empty sum.
    /// </summary>
    private static int random = UnityEngine.Random.Range(1, 10000000);
    private static Dictionary<string, IEpt> dataDict = new Dictionary<string, IEpt>();
    private static long code = random;

    public static void Reset()
    {
        dataDict.Clear();
        code = random;
    }

    public static T GetValue<T>(string id) where T : IEpt
    {
        T ret = default(T);
        IEpt obj;
        if (!dataDict.TryGetValue(id, out obj))
        {
            // A missing id is registered with default(T), so GetCode counts it from then on.
            dataDict.Add(id, ret);
        }
        else
        {
            ret = (T)obj;
        }
        return ret;
    }

    public static void SetValue<T>(string id, T data, bool debug = false) where T : IEpt
    {
        if (!debug)
        {
            // Must run before the map changes, because GetNewCode reads the old value through
            // GetValue.
            code = GetNewCode(id, data);
        }
        if (!dataDict.ContainsKey(id))
        {
            dataDict.Add(id, data);
        }
        else
        {
            dataDict[id] = data;
        }
    }

    private static long GetNewCode<T>(string id, T newData) where T : IEpt
    {
        long ret = code;
        // Unmask, add the change, and mask again: a checksum of 10 with the old value at 3 and the
        // new at 7 becomes 14.
        ret ^= random;
        ret += newData.GetLong() - GetValue<T>(id).GetLong();
        ret ^= random;
        return ret;
    }

    private static long HandleCode(long c)
    {
        return c ^ random;
    }

    private static long GetCode()
    {
        long ret = 0;
        foreach (var kv in dataDict)
        {
            ret += kv.Value.GetLong();
        }
        return ret ^ random;
    }

    public static void GetVtfCode()
    {
        long getCode = GetCode();
        var vtf = new List<long>() { code, getCode };
        졶.점.졶("player", "vtfcode", vtf);
    }

    public static void GMTest()
    {
        long getCode = GetCode();
        string s = "code = " + code + " / " + HandleCode(code) + "    newcode = " + getCode + " / " + HandleCode(getCode);
        if (getCode != code)
        {
            UIManager.ShowTipPanel("Failed to verify data, Msg=" + s, null);
        }
        // The line is always logged; the tip panel appears only when the two codes differ.
        Logger.Log("VtfCode Error: {0}", new object[] { s });
    }
}
