/*
 * Maps a hero and sound group pair to a sound name. GetSound scans the rows in order and returns
 * the first match's Sound, or an empty string when none match.
 */
using System;

[Serializable]
public class SceneSoundInfo
{
    public int Id;                      //id
    public string Sound;				//音效
    public int GroupId;					//音效组
    public int HeroId;					//英雄
}

public class ConfigSSceneSound : ConfigBase<SceneSoundInfo>
{
    public ConfigSSceneSound() : base("Id") { }

    public string GetSound(int heroId, int groupId)
    {
        foreach (var item in m_dataArr)
        {
            if (item.HeroId == heroId && item.GroupId == groupId)
            {
                return item.Sound;
            }
        }
        return "";
    }
}
