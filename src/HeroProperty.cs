/*
 * Keeps a hero's stats as PropertyInt and PropertyFloat fields that are found by reflection and
 * updated from config lines. The constructor creates one object per such field and indexes it by
 * field name. InitProperty then gives each stat its rule and default from ConfigPropDef and
 * re-applies every remembered buff and rune. The Set methods look up a config line by id and feed
 * each of its fields whose name matches a stat field into that stat's SetValue, so config column
 * names must equal field names. Buff ids and rune counts are remembered for that replay; hero and
 * skin ids are kept only for GetPropertyString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using UnityEngine;

public class HeroProperty
{
    //public property
    public PropertyInt LimitMove;
    public PropertyInt LimitTurn;
    public PropertyInt LimitJump;
    public PropertyInt LimitFire;
    public PropertyInt LimitSkill;
    public PropertyInt StopCure;
    public PropertyFloat StandMoveSpeed;
    public PropertyFloat CrouchMoveSpeed;
    public PropertyFloat SkillCDCut;
    public PropertyFloat MoveSpeedPro;
    public PropertyFloat FireCDCut;
    public PropertyFloat StabilityPro;
    public PropertyFloat ReloadTimeCut;

    /// <summary>
    /// Maps field name to FieldInfo for every Property-typed public field; these are also the names
    /// SetProperty matches against config lines.
    /// </summary>
    private Dictionary<string, FieldInfo> m_properties;
    private HashSet<int> m_buffs;
    /// <summary>
    /// Maps rune id to the number of times it is applied; removals can take the count to zero or
    /// below.
    /// </summary>
    private Dictionary<int, int> m_runes;
    private int m_heroID;
    private int m_heroSkinID;
    private int m_wepSkinID;
    private int m_sutSkinID;
    private HeroBase m_hero;

    private StringBuilder sb = new StringBuilder();

    /// <summary>
    /// Init creates the stat objects, but they have no rule until InitProperty runs, and until then
    /// SetValue on them changes nothing.
    /// </summary>
    public HeroProperty(HeroBase hero)
    {
        Init(hero);
        m_buffs = new HashSet<int>();
        m_runes = new Dictionary<int, int>();
    }

    private void Init(HeroBase hero)
    {
        m_hero = hero;
        m_properties = new Dictionary<string, FieldInfo>();
        FieldInfo item = null;
        var fieldInfoArr = this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        if(null == fieldInfoArr || fieldInfoArr.Length == 0)
        {
            Logger.Error("GetFields is null! TypeName:"+ GetType().Name);
            return;
        }
        var arrLong = fieldInfoArr.Length;
        for(int i = 0;i < arrLong;++i)
        {
            item = fieldInfoArr[i];
            var type = item.FieldType;
            // Matches PropertyInt and PropertyFloat by type-name prefix; each needs a public
            // parameterless constructor for the lines below.
            if ( type.Name.StartsWith("Property"))
            {
                var contructor = type.GetConstructor(System.Type.EmptyTypes);
                var value = contructor.Invoke(null);
                
                item.SetValue(this, value);
                // Keyed by field name, which ConfigPropDef IDs and config line fields must match.
                m_properties.Add(item.Name, item);
            }
        }
    }

    public void InitProperty()
    {
        //先初始化基础值
        var config = ConfigManager.GetConfig<ConfigPropDef>();
        var arr = config.m_dataArr;
        var arrLen = arr.Length;
        var line = (ConfigPropDefLine)null;
        var item = (FieldInfo)null;
        for(int i = 0;i < arrLen;++i)
        {
            line = arr[i];
            // Only lines with Valid 2 or 3 configure a stat; a stat with no such line keeps no
            // rule.
            if( line.Valid == 2 || line.Valid == 3 )
            {
                // Ids with no matching stat field are skipped.
                m_properties.TryGetValue(line.ID, out item);
                if (item == null)
                    continue;
                var method = item.FieldType.GetMethod("Init");
                if(method != null)
                {
                    // AddType becomes the stat's rule ("add" or "set") and Default its starting
                    // value, parsed from text.
                    method.Invoke(item.GetValue(this), new object[] { line.ID, line.AddType, line.Default });
                }
            }
        }
        //再加配置加成 buff(影响左手属性的buff会出问题 只能按现在这样倒着来)
        foreach(var id in m_buffs)
        {
            // m_buffs is a set, so each buff is replayed once, however often it was added.
            SetProperty<ConfigBuff, TDBuffInfo>(id, true);
        }
        // Runes are replayed once per counted application, and not at all when the count is zero
        // or less.
        foreach(var kv in m_runes)
        {
            for(int i = 0;i < kv.Value;++i)
                SetProperty<ConfigItemRune, ConfigItemRuneLine>(kv.Key, true);
        }
    }

    public void SetBuffProperty(int buffId,bool isAdd)
    {
        // Applies the buff first, then records it; adding the same id twice is recorded once.
        SetProperty<ConfigBuff, TDBuffInfo>(buffId, isAdd);
        if(isAdd)
            m_buffs.Add(buffId);
        else
            m_buffs.Remove(buffId);
    }

    public void SetHeroProperty(int heroId)
    {
        // Unlike buffs and runes, hero and skin contributions are not recorded for replay in
        // InitProperty.
        SetProperty<ConfigHero, ConfigHeroLine>(heroId, true);
        m_heroID = heroId;
    }

    public void SetHeroSkinProperty(int heroSkinId)
    {
        m_heroSkinID = heroSkinId;
        SetProperty<ConfigItemHeroSkin, ConfigItemHeroSkinLine>(heroSkinId, true);
    }

    public void SetWeaponSkinProperty(int weaponSkinId)
    {
        m_wepSkinID = weaponSkinId;
        SetProperty<ConfigItemWeaponSkin, ConfigItemWeaponSkinLine>(weaponSkinId, true);
    }

    public void SetSuitSkinProperty(int suitSkinId)
    {
        m_sutSkinID = suitSkinId;
        SetProperty<ConfigSuitSkin, ConfigSuitSkinLine>(suitSkinId, true);
    }

    public void SetRuneProperty(int runeId,bool isAdd)
    {
        SetProperty<ConfigItemRune, ConfigItemRuneLine>(runeId, isAdd);
        if (isAdd)
        {
            // Increments the count or starts it at 1. Removing an unknown rune still applies the
            // negation but leaves no entry.
            if (m_runes.ContainsKey(runeId))
                m_runes[runeId] += 1;
            else
                m_runes.Add(runeId, 1);
        }
        else
        {
            if (m_runes.ContainsKey(runeId))
                m_runes[runeId] -= 1;
        }
    }

    /// <summary>
    /// A missing config line for id leaves all stats unchanged.
    /// </summary>
    private void SetProperty<T,V>(int id,bool isAdd) where T : ConfigBase<V> where V : class
    {
        var config = ConfigManager.GetConfig<T>();
        V line = config.GetLine(id);
        if (line == null)
            return;
        SetProperty(line.GetType(), line, isAdd);
    }

    /// <summary>
    /// isAdd is passed through, as an object, into each stat's SetValue(value, isAdd).
    /// </summary>
    private void SetProperty(Type pType, object propobj, object isAdd)
    {
        var item = (FieldInfo)null;
        var enumr = m_properties.GetEnumerator();
        while(enumr.MoveNext())
        {
            item = enumr.Current.Value;
            // Each stat is looked up by name on the config line type; a line without a field for a
            // stat leaves that stat alone.
            var line = pType.GetField(item.Name);
            if (null != line)
            {
                var t = line.GetValue(propobj);
                switch (line.FieldType.Name)
                {
                    // EptInt and EptFloat values are converted to int and float so the reflected
                    // SetValue call gets its declared parameter type; other types are passed
                    // unchanged and must already match.
                    case "EptInt":
                        t = (int)(EptInt)t;
                        break;
                    case "EptFloat":
                        t = (float)(EptFloat)t;
                        break;
                    default:
                        break;
                }
                var method = item.FieldType.GetMethod("SetValue");
                method.Invoke(item.GetValue(this), new object[] { t, isAdd });
                // Whenever a line carries a MoveSpeedPro field, the animator's moveSpeedPro float
                // is set to 1 plus the stat; for example, 0.2 gives 1.2.
                if (item.Name.Equals("MoveSpeedPro") && m_hero != null && m_hero.modelUnit != null)
                {
                    m_hero.modelUnit.aniCtrl.SetFloat("moveSpeedPro", 1f + MoveSpeedPro);
                }
            }
        }
    }

    private void PrintProperty(string comment)
    {
        string logInfo = "[PrintProperty]" + comment + "\n";
        logInfo += GetPropertyString();
        logInfo += "[End]";
        Logger.Log(logInfo);
    }

    public string GetPropertyString()
    {
        // The shared builder is cleared on each call, so the result holds only this call's text.
        sb.Remove(0,sb.Length);
        
        var item = (FieldInfo)null;
        var fieldInfoArr = GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        var arrLong = fieldInfoArr.Length;
        for (int i = 0; i < arrLong; ++i)
        {
            item = fieldInfoArr[i];
            var type = item.FieldType;
            if (type.Name.StartsWith("Property"))
            {
                var method = item.FieldType.GetMethod("GetValue");
                // Each stat is written as name=value, using the stat's GetValue.
                sb.AppendLine(item.Name + "=" + method.Invoke(item.GetValue(this), null));
            }
        }
        sb.Append("Buff:");
        foreach(var id in m_buffs)
        {
            sb.Append(id + ",");
        }
        sb.Append("\nRune:");
        foreach(var kv in m_runes)
        {
            // Runes whose count has dropped to zero or below are left out.
            if (kv.Value > 0)
            {
                sb.Append(kv.Key+"*"+kv.Value + ",");
            }
        }
        sb.AppendLine("\nHero:"+m_heroID);
        sb.AppendLine("HeroSkin:" + m_heroSkinID);
        sb.AppendLine("WeaponSkin:" + m_wepSkinID);
        sb.AppendLine("SuitSkin:" + m_sutSkinID);
        return sb.ToString();
    }

    public void Release() {
    }
}
