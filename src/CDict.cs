/*
 * Wraps a string-keyed dictionary of loosely typed values and reads them back as typed values,
 * using a default when a key is missing. Scalars are converted through System.Convert. Nested
 * dictionaries come back as CDict, and arrays come back as typed arrays. Merge copies entries in,
 * and ToString prints every entry through CJsonHelper.Save.
 */
using System;
using System.Collections.Generic;

////////////////////////////////////////////////////////////
public class CDict : Dictionary<string, object>
{
    public CDictFormat Format;

    public CDict()
    {
        // The parameterless constructor, which Single and FromDict use, always starts with the
        // Horizontal format.
        Format = CDictFormat.Horizontal;
    }

    public CDict(CDictFormat format)
    {
        Format = format;
    }


    public static CDict Single(string name, object value)
    {
        CDict ret = new CDict();
        ret.Add(name, value);
        return ret;
    }

    /// <summary>
    /// Copies entries through Merge, so later edits to the result do not touch dict; a null dict
    /// throws from dict.Keys.
    /// </summary>
    public static CDict FromDict<T>(Dictionary<string, T> dict)
    {
        CDict ret = new CDict();
        ret.Merge(dict);
        return ret;
    }





    ////////////////////////////////////////////////////////////
    public object Get(string key, object def)
    {
        // The default is used only for a missing key; a key stored with a null value returns null.
        object ret;
        if (TryGetValue(key, out ret)) return ret;
        return def;
    }

    public string Str(string key, string def = "")
    {
        // A missing key gives def, a stored null gives null, and anything else gives its ToString,
        // so a stored 5 gives "5".
        object v = Get(key, def);
        return (v == null) ? null : v.ToString();
    }

    public int Int(string key, int def = 0)
    {
        // Convert parses numeric strings such as "12" and gives 0 for a stored null; a non-numeric
        // string throws FormatException.
        return Convert.ToInt32(Get(key, def));
    }

    public uint UInt(string key, uint def = 0)
    {
        return Convert.ToUInt32(Get(key, def));
    }

    public long Int64(string key, long def = 0)
    {
        return Convert.ToInt64(Get(key, def));
    }

    public float Float(string key, float def = 0)
    {
        return Convert.ToSingle(Get(key, def));
    }

    public bool Bool(string key, bool def = false)
    {
        object v = Get(key, def);
        // Only a boxed bool counts, so a stored "true" or 1 returns def rather than throwing.
        return (v is bool) ? (bool)v : def;
    }

    public CDict Dict(string key)
    {
        // A CDict is a Dictionary<string, object>, so it passes the cast and is returned as the
        // same instance, which shares edits with this one; a plain dictionary is copied into a new
        // CDict.
        Dictionary<string, object> dic = Get(key, null) as Dictionary<string, object>;
        if (dic == null) return null;
        return (dic is CDict) ? (dic as CDict) : FromDict(dic);
    }

    public Array Ary(string key)
    {
        // Returns null when the key is missing or the value is not an Array, for example a List.
        return Get(key, null) as Array;
    }

    public T[] Ary<T>(string key)
    {
        Array ary = this.Ary(key);
        // A missing or non-array value gives an empty array, not null.
        if (ary == null) return new T[0];

        T[] ret = new T[ary.Length];
        for (int i = 0; i < ary.Length; ++i)
        {
            object v = ary.GetValue(i);
            // Each element is converted by T; for any other T the element is stored as is, and
            // SetValue throws InvalidCastException if its type does not fit.
            if (typeof(T) == typeof(CDict))
            {
                // An element that is not a Dictionary<string, object> becomes null here, and Merge
                // then throws.
                v = FromDict(v as Dictionary<string, object>);
            }
            else if (typeof(T) == typeof(int))
            {
                v = Convert.ToInt32(v);
            }
            else if (typeof(T) == typeof(long))
            {
                v = Convert.ToInt64(v);
            }
            else if (typeof(T) == typeof(float))
            {
                v = Convert.ToSingle(v);
            }
            else if (typeof(T) == typeof(string))
            {
                v = v.ToString();
            }
            else if (typeof(T) == typeof(bool))
            {
                // An unboxing cast, so a non-bool element throws, unlike Bool(), which falls back
                // to its default.
                v = (bool)v;
            }
            ret.SetValue(v, i);
        }
        return ret;
    }


    public void Merge<T>(Dictionary<string, T> dict)
    {
        foreach (string k in dict.Keys)
        {
            // The indexer overwrites existing keys, so on a duplicate key the merged value wins.
            this[k] = dict[k];
        }
    }


    public override string ToString()
    {
        string ret = "";
        foreach (string k in this.Keys)
        {
            // One line per entry, indented two spaces and ended with CRLF; an empty dictionary
            // gives "".
            ret += string.Format("  {0}={1}\r\n", k, CJsonHelper.Save(this[k]));
        }
        return ret;
    }

}
