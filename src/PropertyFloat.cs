/*
 * Float stat stored as EptFloat and changed by a rule named in config: "add" sums contributions
 * and "set" replaces the value. Init picks the rule and applies the default through SetValue; the
 * implicit float conversion and the comparison operators all read the merged value. Under "add"
 * with default 1, adding 0.5 gives 1.5 and removing 0.5 gives 1 again. Under "set" with value 1,
 * setting 3 gives 3 and removing it restores 1. Only one earlier value is kept, so set 3, set 5,
 * then one removal gives 3.
 */
using System.Collections.Generic;
using System.Globalization;

public class PropertyFloat
{

    protected string m_rule; //规则

    private EptFloat m_mergeValue;
    /// <summary>
    /// Value held just before the latest "set" application; restored when that contribution is
    /// removed.
    /// </summary>
    private EptFloat m_valueBeforeSet;
    

    private FInvFloat m_method;
    private string m_perprotyName;

    private static Dictionary<string, FInvFloat> methodList = new Dictionary<string, FInvFloat>()
    {
        { "add", Add }, { "set", Set }
    };
    
    public PropertyFloat()
    {
        
    }

    public void Init(string perprotyName, string rule, string defaultValue)
    {
        m_perprotyName = perprotyName;
        m_rule = rule;
        // With an unknown rule m_method stays null, so no SetValue call changes this stat, the
        // default included.
        if(!methodList.TryGetValue(m_rule, out m_method))
        {
            Logger.Error("PropertyFloat Set Rule Method Error! rule:"+rule +"    PerprotyName:"+m_perprotyName);
        }
        SetValueByString(defaultValue);
    }
    
    public float GetValue()
    {
        return m_mergeValue;
    }

    public void SetValue(float v, bool isAdd)
    {
        // Removing a contribution applies it negated under "add"; under "set" it restores the
        // value held before the last set.
        if (!isAdd)
            v = m_rule == "set" ? (float)m_valueBeforeSet : -v;
        else if (m_rule == "set")
            m_valueBeforeSet = m_mergeValue;
        if (null != m_method)
        {
            m_method(ref m_mergeValue, v);
        }
    }

    public void SetValueByString(string v)
    {
        var t = 0f;
        // Parsed with the invariant culture, so "1.5" reads as 1.5 in any locale; text that fails
        // to parse counts as 0.
        float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out t);
        SetValue(t,true);
    }

    //重载
    public static implicit operator float(PropertyFloat s)
    {
        return s.m_mergeValue;
    }
    //重载
    public static bool operator ==(PropertyFloat l, float r)
    {
        return l.m_mergeValue == r;
    }

    public static bool operator !=(PropertyFloat l, float r)
    {
        return !(l.m_mergeValue == r);
    }

    public static bool operator >(PropertyFloat l, float r)
    {
        return l.m_mergeValue > r;
    }

    public static bool operator >=(PropertyFloat l, float r)
    {
        return l.m_mergeValue >= r;
    }

    public static bool operator <(PropertyFloat l, float r)
    {
        return l.m_mergeValue < r;
    }

    public static bool operator <=(PropertyFloat l, float r)
    {
        return l.m_mergeValue <= r;
    }

    private static void Add(ref EptFloat v1, float v2)
    {
        v1 = (EptFloat)(v1 + v2);
    }

    private static void Set(ref EptFloat v1, float v2)
    {
        v1 = (EptFloat)v2;
    }

    /// <summary>
    /// Takes the stored value by ref so Add and Set update m_mergeValue in place.
    /// </summary>
    private delegate void FInvFloat(ref EptFloat v1,float v2);
}
