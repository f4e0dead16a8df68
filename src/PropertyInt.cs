/*
 * Integer counterpart of PropertyFloat: an EptInt stat whose config rule "add" sums contributions
 * and "set" replaces the value, with removals handled in SetValue. Init selects the rule and
 * applies the default; the implicit int conversion and the comparisons read the merged value.
 * Example under "add": default 0, two sources of 1 each give 2, and removing one gives 1.
 */
using System.Collections.Generic;

public class PropertyInt
{
    protected string m_rule; //规则
    
    private EptInt m_mergeValue;
    /// <summary>
    /// Only one earlier value is kept: set 3, set 5, then one removal gives 3.
    /// </summary>
    private EptInt m_valueBeforeSet;
    
    private FInvInt m_method;
    private string m_perprotyName;

    private static Dictionary<string, FInvInt> methodList = new Dictionary<string, FInvInt>()
    {
        { "add", Add }, { "set", Set }
    };
    
    public PropertyInt()
    {
        
    }

    public void Init(string perprotyName, string rule, string defaultValue)
    {
        m_perprotyName = perprotyName;
        m_rule = rule;
        // With an unknown rule m_method stays null and SetValue never changes this stat.
        if(!methodList.TryGetValue(m_rule, out m_method))
        {
            Logger.Error("PropertyInt Set Rule Method Error! rule:"+rule +"    PerprotyName:"+m_perprotyName);
        }
        SetValueByString(defaultValue);
    }
    
    public int GetValue()
    {
        return m_mergeValue;
    }

    public void SetValue(int v, bool isAdd)
    {
        // Removing a contribution applies it negated under "add"; under "set" it restores the
        // value held before the last set.
        if(!isAdd)
            v = m_rule == "set" ? (int)m_valueBeforeSet : -v;
        else if (m_rule == "set")
            m_valueBeforeSet = m_mergeValue;
        if (null != m_method)
        {
            m_method(ref m_mergeValue, v);
        }
    }

    public void SetValueByString(string v)
    {
        var t=0;
        // Uses the current culture. Text that is not an integer, such as "1.5", leaves t at 0, so
        // the default adds 0.
        int.TryParse(v, out t);
        SetValue(t,true);
    }

    //重载 隐式转换
    public static implicit operator int(PropertyInt s)
    {
        return s.m_mergeValue;
    }
    //重载
    public static bool operator ==(PropertyInt l, int r)
    {
        return l.m_mergeValue == r;
    }

    public static bool operator !=(PropertyInt l, int r)
    {
        return !(l.m_mergeValue == r);
    }

    public static bool operator >(PropertyInt l, int r)
    {
        return l.m_mergeValue > r;
    }

    public static bool operator >=(PropertyInt l, int r)
    {
        return l.m_mergeValue >= r;
    }

    public static bool operator <(PropertyInt l, int r)
    {
        return l.m_mergeValue < r;
    }

    public static bool operator <=(PropertyInt l, int r)
    {
        return l.m_mergeValue <= r;
    }

    private static void Add(ref EptInt v1, int v2)
    {
        v1 = (EptInt)(v1 + v2);
    }

    private static void Set(ref EptInt v1, int v2)
    {
        v1 = (EptInt)v2;
    }
    
    /// <summary>
    /// Takes the stored value by ref so Add and Set update m_mergeValue in place.
    /// </summary>
    private delegate void FInvInt(ref EptInt v1, int v2);
}
