/*
 * Skill that, when the main player uses it, shows a UI value rising from 0 to 1 over timewait
 * seconds and then hides that UI.
 */
using UnityEngine;

public class QiangYingSkill : SkillBase
{
    private float timewait = 2f;
    /// <summary>
    /// An end time of 0 means no countdown is running.
    /// </summary>
    private float timeend;

    Transform hitFxPt;
    string hitBFx;
    string hitRFx;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        if (this.m_hero.isHeroMain)
        {
            Debug.Log(hitBFx);
        }
    }
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        GameDispatcher.Dispatch<bool>("ui_show_songvol", true);
        GameDispatcher.Dispatch<int>("ui_set_songvol", 0);
        // Sets the end time to 2 seconds after the current level time.
        this.timeend = Time.timeSinceLevelLoad + timewait;
    }
    public override void Update()
    {
        base.Update();
        if (this.timeend > 0)
        {
            float a = this.timeend - Time.timeSinceLevelLoad;
            // Half a second after use, a is 1.5 and the value is 1 - 1.5/2 = 0.25. On the last
            // frame a can be slightly negative, for example -0.01, which gives 1.005.
            GameDispatcher.Dispatch<float>("ui_set_songvol", 1 - a / timewait);
            if (a <= 0)
            {
                this.timeend = 0;
                GameDispatcher.Dispatch<bool>("ui_show_songvol", false);
            }
        }
    }
}
