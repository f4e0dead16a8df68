/*
 * Reflection and conversion helpers. They turn strings into primitive, string or enum values,
 * including writing them into fields, and give default values for a Type. They also check runtime
 * types over a collection, shorten names, hash strings the way the Animator does, look up types by
 * name across loaded assemblies, and set layers recursively down a Transform hierarchy. The
 * methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
public class MiscUtil
{
    public static object ConvertFromString(Type type, string val)
    {
        if (type == typeof(int))
        {
            // Only int, float, double and string are converted; any other type gives null. Numeric
            // parsing follows Convert: it uses the current culture's number format, turns a null
            // string into 0, and throws on text it cannot parse.
            return Convert.ToInt32(val);
        }
        else if (type == typeof(float))
        {
            return Convert.ToSingle(val);
        }
        else if (type == typeof(double))
        {
            return Convert.ToDouble(val);
        }
        else if (type == typeof(string))
        {
            return val;
        }
        return null;
    }

    public static bool CanConvertFromString(object val)
    {
        if (val == null)
        {
            return false;
        }
        return CanConvertFromString(val.GetType());
    }

    public static bool CanConvertFromString(Type type)
    {
        // Accepts every primitive (bool, long and char included), string and any enum. This is a
        // wider set than ConvertFromString handles.
        return (type.IsPrimitive || type == typeof(string) || type.IsEnum);
    }

    public static bool HasType<T>(IEnumerable<T> container, Type type)
    {
        foreach (T val in container)
        {
            // Requires an exact runtime type match, so a subclass of type does not count.
            if (val.GetType() == type)
            {
                return true;
            }
        }
        return false;
    }

    public static object GetDefaultValue(Type type)
    {
        if (type == null)
        {
            return null;
        }
        // Types with a public parameterless constructor, and primitives, are instantiated, which
        // gives 0 or false for primitives. string gets an empty string, and everything else gets
        // null.
        if (type.GetConstructor(Type.EmptyTypes) != null || type.IsPrimitive)
        {
            return Activator.CreateInstance(type);
        }
        else if (type == typeof(string))
        {
            return "";
        }
        return null;
    }

    public static void SetFieldFromString(object target, FieldInfo fieldInfo, Type fieldValType, string strFieldVal)
    {
        // Any type other than these six and enums leaves the field untouched, without an error.
        if (fieldValType == typeof(int))
        {
            fieldInfo.SetValue(target, Convert.ToInt32(strFieldVal));
        }
        else if (fieldValType == typeof(uint))
        {
            fieldInfo.SetValue(target, Convert.ToUInt32(strFieldVal));
        }
        else if (fieldValType == typeof(float))
        {
            fieldInfo.SetValue(target, Convert.ToSingle(strFieldVal));
        }
        else if (fieldValType == typeof(double))
        {
            fieldInfo.SetValue(target, Convert.ToDouble(strFieldVal));
        }
        else if (fieldValType == typeof(bool))
        {
            fieldInfo.SetValue(target, Convert.ToBoolean(strFieldVal));
        }
        else if (fieldValType == typeof(string))
        {
            fieldInfo.SetValue(target, strFieldVal);
        }
        else if (fieldValType.IsEnum)
        {
            // "0" is written as a boxed int, not looked up as a member.
            if (strFieldVal == "0")
            {
                fieldInfo.SetValue(target, 0);
            }
            else
            {
                // First tries the text as a member name, matching its case exactly.
                FieldInfo field = fieldValType.GetField(strFieldVal, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (field != null)
                {
                    object val = field.GetValue(null);
                    fieldInfo.SetValue(target, val);
                }
                else
                {
                    FieldInfo[] fields = fieldValType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                    bool isSuccess = false;
                    for (int i = 0; i < fields.Length; i++)
                    {
                        FieldInfo tempField = fields[i];
                        object tempVal = tempField.GetValue(null);
                        // The fallback compares each member's hash code as text. For int-based
                        // enums the hash code is the numeric value, so "3" selects the member
                        // whose value is 3. If nothing matches, it throws.
                        if (tempVal.GetHashCode().ToString() == strFieldVal)
                        {
                            fieldInfo.SetValue(target, tempVal);
                            isSuccess = true;
                            break;
                        }
                    }
                    if (!isSuccess)
                    {
                        throw new Exception("Illegal enum");
                    }
                }
            }
        }
    }

    public static string ToShortString<T>(T val)
    {
        if (val == null)
        {
            return null;
        }
        string str = val.ToString();
        // Keeps only the text after the last dot, so "System.String" becomes "String". Text
        // without a dot is returned whole.
        int index = str.LastIndexOf(".");
        if (index != -1)
        {
            str = str.Substring(index + 1);
        }
        return str;
    }

    public static int StringToHash(string str)
    {
        // Produces the same hash that Unity's Animator uses for parameter and state names.
        int hash = Animator.StringToHash(str);
        return hash;
    }

    // 动态创建类
    public static Type GetType(string className)
    {
        if (string.IsNullOrEmpty(className))
        {
            return null;
        }
        Type tp = null;
        Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
        Assembly asm = null;
        // Assemblies are searched in load order and the first match wins. The name must include
        // its namespace.
        for (int i = 0; i < asms.Length; i++)
        {
            asm = asms[i];
            tp = asm.GetType(className);
            if (tp != null)
            {
                return tp;
            }
        }
        return null;
    }

    /// <summary>
    /// 设置节点层次，其孩子节点也会跟着修改
    /// </summary>
    public static void SetLayer(Transform transform, System.Int32 layer)
    {
        transform.gameObject.layer = layer;
        int count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform tempTransform = transform.GetChild(i);
            // The depth-first recursion covers every descendant, whether active or not.
            SetLayer(tempTransform, layer);
        }
    }
}
