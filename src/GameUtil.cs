/*
 * Gameplay helpers: random directions and positions, a raycast that picks a hero of a chosen side,
 * a sphere primitive placed at a point, hit feedback, damage estimation from bullet configuration,
 * config-driven hero and servant creation, angle wrapping and an order-insensitive array
 * comparison. The methods are independent static calls. Hero lookups go through
 * WorldManager.singleton, and the damage and hit logic read their bullet settings from
 * SGlobalConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GameUtil
{
    public static Vector3 GetRandomDir()
    {
        Vector3 dir = Vector3.zero;
        // Each component is drawn from 0 to 1 before normalizing, so the result is a unit vector
        // with no negative component.
        dir.x = UnityEngine.Random.Range(0F, 1F);
        dir.y = UnityEngine.Random.Range(0F, 1F);
        dir.z = UnityEngine.Random.Range(0F, 1F);
        dir.Normalize();
        return dir;
    }

    public static Vector3 GetRandomPos(Vector3 pos, float radius)
    {
        // Gives a point exactly radius away from pos along that direction.
        return pos + GetRandomDir() * radius;
    }

    public static HeroBase RayHero(Ray ray,bool enemy)
    {
        // Both the friend and the enemy layers are in the mask, so the nearest hit on either side
        // stops the ray. If that hit belongs to the other side, the method returns null even when
        // a matching hero lies behind it.
        int layer = SGameSetting.LAYER_MASK_OTHER_PLAYER_ENEMY | SGameSetting.LAYER_MASK_OTHER_PLAYER_FRIEND;
        RaycastHit hitInfo;
        if (UnityEngine.Physics.Raycast(ray, out hitInfo, 1000F, layer))
        {
            // The lookup key is the hash code of the hit collider's root object, not of the
            // collider itself.
            GameObject obj = hitInfo.collider.transform.root.gameObject;
            if (enemy && obj.layer == SGameSetting.LAYER_VALUE_OTHER_PLAYER_ENEMY)
            {
                return global::졶.WorldManager.singleton.GetHeroByHash(obj.GetHashCode());
            }
            else if (!enemy &&  obj.layer == SGameSetting.LAYER_VALUE_OTHER_PLAYER_FRIEND)
            {
                return global::졶.WorldManager.singleton.GetHeroByHash(obj.GetHashCode());
            }
        }

        return null;
    }

    public static void CreateSphere(Vector3 pos,float scale = 0.1f)
    {
        GameObject obj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        // A new primitive starts with a localScale of one, so the default 0.1 gives a sphere one
        // tenth of the default size.
        obj.transform.localScale *= scale;
        obj.transform.position = pos;
    }

    public static void ShowHitTipsAndSound(HeroBase attacker,int iBodyPartID,int bulletId,float dis,float chargeTime = 0F,HeroBase target = null)
    {
        // 1.先确定一个被打击者是否是自己
        if (attacker == null || attacker.modelUnit == null || attacker.heroCfg == null)
        {
            return;
        }
        {
            // 2.显示提示信息
            if (attacker.isFV && attacker.heroCfg.UIHitPath != null)
            {
                // Feedback runs only for attackers flagged isFV whose config has a UIHitPath. Body
                // part 1 sends true as the first value of both the hit-info event and
                // PlayHitOtherSound; any other part sends false. Apart from that flag, the two
                // branches are identical.
                if (iBodyPartID == 1)
                {
                    // Hit info is shown only for an enemy target, or when no target is given.
                    if(target == null || target.isEnemy)
                    {
                        GameDispatcher.Dispatch("ui_show_hit_info", true, bulletId, dis, chargeTime);
                    }
                    // The sound also plays for a non-enemy target, unless the shot was fired by
                    // bullet 1102.
                    if (target == null || target.isEnemy || bulletId != 1102)
                    {
                        attacker.modelUnit.PlayHitOtherSound(true, bulletId);
                    }
                }
                else
                {
                    if (target == null || target.isEnemy)
                    {
                        GameDispatcher.Dispatch("ui_show_hit_info", false, bulletId, dis, chargeTime);
                    }
                    if (target == null || target.isEnemy || bulletId != 1102)
                    {
                        attacker.modelUnit.PlayHitOtherSound(false, bulletId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Estimates damage in four steps: distance attenuation from DamageMax toward DamageMin, a head
    /// multiplier, a zero-damage rule and charge scaling. Before any of this, both the FightDamage
    /// flag and bullet 1202 switch off the head multiplier.
    /// </summary>
    public static int CaculateDamage(bool isHead, int bulletId,float dis,float chargeTime)
    {
        // 0.除非伤害修正为true
        if (SGlobalConfig.bullet.GetLine(bulletId).FightDamage)
        {
            isHead = false;     // 只有角色头部伤害才换算
        }

        // 虎膀大枪的头冲锋伤害不变
        if (bulletId == 1202)
        {
            isHead = false;
        }

        // 1.距离伤害修正，如果需要的话
        float fAttenuationFactor = 1F;
        ConfigBulletLine bullet = SGlobalConfig.bullet.GetLine(bulletId);
        // Attenuation applies only when DamageMinDis is set and dis is beyond DamageMaxDis. The
        // factor falls linearly from 1 at DamageMaxDis to DamageMin/DamageMax at DamageMinDis and
        // stays there. For example, if DamageMin/DamageMax evaluates to 0.4, with DamageMaxDis 10,
        // DamageMinDis 30 and dis 20, the factor is 1 - 0.6 * 10 / 20 = 0.7, so a DamageMax of 100
        // gives 70.
        if (bullet.DamageMinDis > 0.0001 && dis > bullet.DamageMaxDis)
        {
            if (dis < bullet.DamageMinDis)
            {
                fAttenuationFactor = 1F - (1F - bullet.DamageMin / bullet.DamageMax) * (dis - bullet.DamageMaxDis) / (bullet.DamageMinDis - bullet.DamageMaxDis);
            }
            else
            {
                fAttenuationFactor = bullet.DamageMin / bullet.DamageMax;
            }
        }

        // 2.伤害预估
        int iDamage = (int)(fAttenuationFactor * bullet.DamageMax);
        // Uses integer math. Bullets 501 and 502 take 5/2, so 70 becomes 175. Every other bullet
        // doubles, so 70 becomes 140.
        if (isHead)
        {
            if (bulletId == 501 || bulletId == 502)
            {
                iDamage = iDamage * 5 / 2;
            }
            else
            {
                iDamage = iDamage * 2;
            }
        }
        // Zero damage ends here and returns 0, unless ForceShowHitInfo is set; in that case 28 is
        // used instead.
        if (iDamage == 0 && !bullet.ForceShowHitInfo)
        {
            return 0;
        }
        else if (iDamage == 0)
        {
            iDamage = 28;
        }

        // 3.蓄力修正
        if (bullet.MinPowerOnTime != 0F && chargeTime != 0F)
        {
            // Charge scaling needs both MinPowerOnTime and chargeTime to be non-zero. The charge
            // past MinPowerOnTime is clamped to the Min-to-Max window, turned into a 0..1 fraction
            // and multiplied by MaxDamageFactor. With Min 0.5, Max 1.5, chargeTime 1.0 and
            // MaxDamageFactor 2, the factor is 0.5 * 2 = 1, which leaves 140 unchanged.
            float distance = bullet.MaxPowerOnTime - bullet.MinPowerOnTime;
            float fChargeFactor = Mathf.Clamp(chargeTime - bullet.MinPowerOnTime, 0F, distance) / distance;
            fChargeFactor = bullet.MaxDamageFactor * fChargeFactor;
            int remainder = (int)(iDamage * fChargeFactor);
            // A scaled result of 0, such as from a charge no longer than MinPowerOnTime, keeps the
            // unscaled damage instead.
            if (remainder != 0)
            {
                iDamage = remainder;
            }
        }

        // 4.返回预估伤害值
        return iDamage;
    }

    #region -- 生成侍卫英雄

    /// <summary>
    /// Builds a hero of the class named in its hero config and initializes it with the role data
    /// and that config. Any failure along the way falls back to a plain new T(): a missing config,
    /// an empty class name, a name Type.GetType cannot resolve, or a class that is not a T. Init
    /// runs exactly once on the hero that is returned.
    /// </summary>
    internal static T GenerateHero<T>(p_fight_role data) where T : HeroBase, new()
    {
        HeroInitParam param = new HeroInitParam();
        param.roleInfo = data;
        ConfigHeroLine heroGameCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(data.hero_id);
        param.heroCfg = heroGameCfg;
        T hero = default(T);
        if (heroGameCfg != null)
        {
            // 获取配置的类名
            string className = typeof(T) == typeof(HeroMain) ? heroGameCfg.ClientClassMain : heroGameCfg.ClientClassOther;
            if (!string.IsNullOrEmpty(className))
            {
                // Type.GetType with a plain name searches only the calling assembly and mscorlib,
                // unlike MiscUtil.GetType, which scans all loaded assemblies.
                Type type = Type.GetType(className);
                if (type != null)
                {
                    hero = Activator.CreateInstance(type) as T;
                    if (hero == null)
                    {
                        Logger.Error("GenerateHero  className:" + className + "    Error!!");
                    }
                    else
                    {
                        hero.Init(param);
                    }
                }
            }
        }
        // 有些英雄可能不需要特殊表现
        if (hero == null)
        {
            hero = new T();
            hero.Init(param);
        }
        return hero;
    }

    /// <summary>
    /// Follows the same pattern as GenerateHero, but for servants. The class name always comes from
    /// ClientClassMain. The fallback to new T() covers a missing config, an empty class name or an
    /// unresolved type.
    /// </summary>
    internal static T GenerateServant<T>(p_special_actor_toc data) where T : Servant, new()
    {
        ServantInitParam param = new ServantInitParam();
        param.protoServant = data;
        ConfigHeroLine heroGameCfg = ConfigManager.GetConfig<ConfigHero>().GetLine(data.hero_id);
        param.servantCfg = heroGameCfg;
        T hero = default(T);
        if (heroGameCfg != null)
        {
            // 获取配置的类名
            string className = heroGameCfg.ClientClassMain;
            if (!string.IsNullOrEmpty(className))
            {
                Type type = Type.GetType(className);
                if (type != null)
                {
                    hero = Activator.CreateInstance(type) as T;
                    hero.Init(param);
                }
            }
        }
        // 有些英雄可能不需要特殊表现
        if (hero == null)
        {
            hero = new T();
            hero.Init(param);
        }
        return hero;
    }

    #endregion

    /// <summary>
    /// 从角度映射到 -180~180 之间
    /// </summary>
    public static float StandardizeAngle(ref float angle)
    {
        // Shifts by 360 at most once. Inputs from -540 to 540 land in -180..180 (190 becomes
        // -170), while larger ones stay outside that range. The angle is changed in place through
        // ref and also returned.
        if (angle > 180F)
        {
            angle = angle - 360F;
        }
        else if (angle < -180F)
        {
            angle = angle + 360F;
        }
        return angle;
    }

    /// <summary>
    /// 判断两个数组元素是否相等 ， p_rand 随机模式设置
    /// </summary>
    public static bool ArrayIsEqual<T>(T[] a, T[] b)
    {
        // Both null counts as equal; exactly one null counts as unequal.
        if (a == null && b == null)
        {
            return true;
        }
        if (a == null && b != null || a != null && b == null)
        {
            return false;
        }
        if (a.Length != b.Length)
        {
            return false;
        }

        int count = a.Length;
        // Each value toggles in and out of the set whenever it is met in either array, so the set
        // ends empty when every value has been seen an even number of times in total. For a =
        // [1,2] and b = [2,1], 1 and 2 go in at i = 0, then 2 and 1 come out at i = 1, giving
        // true.
        HashSet<T> tempDataSet = new HashSet<T>();
        for (int i = 0; i < count; i++)
        {
            if (tempDataSet.Contains(a[i]))
                tempDataSet.Remove(a[i]);
            else
                tempDataSet.Add(a[i]);

            if (tempDataSet.Contains(b[i]))
                tempDataSet.Remove(b[i]);
            else
                tempDataSet.Add(b[i]);
        }

        return tempDataSet.Count == 0;
    }
}
