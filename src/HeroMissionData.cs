using UnityEngine;


/// <summary>
/// 英雄活动数据
/// </summary>
public class HeroMissionData
{
    public int heroId;
    /// <summary>
    /// 英雄数据
    /// </summary>
    public ConfigHeroLine hero;

    /// <summary>
    /// 协议英雄活动数据
    /// </summary>
    public p_hero_mission_activity_data heroMissionData;
}
