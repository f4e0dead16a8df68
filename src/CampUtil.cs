/*
 * Reports whether a hero id belongs to the local side. It logs an error and answers false when the
 * world has no such hero.
 */
using UnityEngine;

public class CampUtil
{
    public static bool IsMyCamp(int heroId)
    {
        var hero = global::졶.WorldManager.singleton.GetHero(heroId);
        if (hero == null)
        {
            Logger.Error("错误：CampUtil, IsMyCamp, 获取不到 hero 对象");
        }
        return hero != null && !hero.isEnemy;
    }
}
