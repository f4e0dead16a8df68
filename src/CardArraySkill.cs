/*
 * Runs a timed skill that switches a hero between a "TV" state and an "FV" state. For the local
 * main hero, MPUseSkill switches the camera unit to TV, plays "ultimate1" and sends a 20-second
 * motion record. OnEnded plays "ultimate3", schedules the return to FV and deletes that record.
 * Other heroes receive the state through SetMotion, which stores a play type; SkillManager sends
 * type 1 to EnterTVSkill and any other value to EnterFVSkill. The isTV flag makes repeated
 * SetMotion, SwitchView or model-load calls replay animations only when the state actually
 * changes.
 */
using UnityEngine;

/// <summary>
/// 卡片矩阵
/// </summary>
internal class CardArraySkill : SkillBase
{
    public const int CardArraySkillId = 10144;

    /// <summary>
    /// Assigned only for the local main hero and null otherwise, so MPUseSkill and OnEnded skip the
    /// camera work for every other hero.
    /// </summary>
    HeroModelUnitMain heroModelUnitMain;
    /// <summary>
    /// Last play type taken from SetMotion, or 0 after a motion is removed; OnModelResLoaded and
    /// SwitchView replay it through SkillManager.
    /// </summary>
    private int playType;
    private bool isTV = false;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        if (m_hero.isHeroMain)
        {
            heroModelUnitMain = hero.modelUnit as HeroModelUnitMain;
        }
        else
        {
            if (playType != 0)
            {
                SkillManager(playType);
            }
        }
    }
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        if (heroModelUnitMain != null)
        {
            //切换到TV
            heroModelUnitMain.SwitchTVZenyatta(10f);      
            heroModelUnitMain.SetFvCamActive(false);          
        }
        if (m_hero is HeroMainZenyatta)
        {
            (m_hero as HeroMainZenyatta).isUltimate = true;
        }
        m_hero.modelUnit.aniCtrl.Play("ultimate1", -1, 0);
        // The motion id is this object's hash code, so OnEnded can delete the same record with
        // tos_fight_del_motion. motion_params {Skillid, 1} follows the layout SetMotion reads,
        // where element 1 is the play type and 1 selects TV.
        NetClient.Send(new tos_fight_add_motion() { motion = new p_motion_info() { id = GetHashCode(), start_time = Time.realtimeSinceStartup, end_time = Time.realtimeSinceStartup + 20f, type = 1,  motion_params = new int[] { Skillid, 1 }}});
        base.MPUseSkill(pos, target_ids);
    }
    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
    }
    public override void SetMotion(int[] motion, bool flag)
    {
        // Element 1 holds the play type, so shorter arrays are ignored.
        if(motion.Length < 2)
        {
            return;
        }

        // A false flag forces type 0, which routes to FV. Example: {10144, 1} with flag true gives
        // 1 and enters TV; the same array with flag false gives 0 and enters FV.
        playType = flag ? motion[1] : 0;
        SkillManager(playType);
    }
    void SkillManager(int type)
    {
        if (type == 1)
        {
            EnterTVSkill();
        }
        else
        {
            EnterFVSkill();
        }
    }
    /// <summary>
    /// 进入TV技能
    /// </summary>
    private void EnterTVSkill()
    {
         if (!m_hero.heroData.alive)
            return;
        //切换视角
        if (m_hero.isFV || (WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode))
        {
            (m_hero as HeroOtherAngel).SwitchSkillTV();
        }

        // Starts "ultimate1" and TVSkillDown only on the transition into TV, so repeated calls
        // while already in TV change nothing.
        if (!isTV)
        {
            m_hero.modelUnit.aniCtrl.Play("ultimate1", -1, 0); 
            //特效
            TVSkillDown();
            isTV = true;
        }
    }

    /// <summary>
    /// 进入FV技能
    /// </summary>
    private void EnterFVSkill()
    {
        if (!m_hero.heroData.alive)
            return;
        //切换视角
        if (WatchManager.singleton.watchHero == m_hero && CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
        {
            (m_hero as HeroOtherAngel).SwitchSkillFV();
        }

        // Reverses only an active TV state: it stops m_effectTV if present, plays "ultimate3" and
        // clears isTV.
        if (isTV)
        {
            if (m_effectTV != null)
            {
                m_effectTV.Stop(false);
            }
            m_hero.modelUnit.aniCtrl.Play("ultimate3", -1, 0);
            isTV = false;
        }        
    }


    protected override void  OnEnded()
    {
        if (m_hero.isHeroMain)
        {
            //从TV切换为FV
            m_hero.modelUnit.aniCtrl.Play("ultimate3", -1, 0);
            if (heroModelUnitMain != null)
            { 
                // The delayed switch back to FV is skipped while the main hero is dead.
                if (HeroMain.singleton.heroData.alive)
                { 
                heroModelUnitMain.SwitchFVDelay(); 
                }
            }
            if(m_hero is HeroMainAngel)
            {
                (m_hero as HeroMainAngel).is_TVmode = false; 
            }
            NetClient.Send(new tos_fight_del_motion() { id = GetHashCode() });
        }
        else
        {
            EnterFVSkill();
        }
        base.OnEnded();
    }
    internal override void OnModelResLoaded(HeroModelUnit hero)
    {
        // The load callback may report another model unit; only this skill's own unit reapplies
        // the stored play type.
        if (this.heroModelUnit != hero)
        {
            return;
        }
        SkillManager(playType);
    }

    public override void SwitchView()
    {
        if (!isTV)
        {
            if (m_effectTV != null)
            {
                m_effectTV.Stop(false);
            }
        }
        // An unloaded model defers the state update to OnModelResLoaded; a loaded one applies it
        // immediately.
        if (!heroModelUnit.modelLoaded)
        {
            heroModelUnit.AddResLoadedCallBack(OnModelResLoaded);
        }
        else
        {
            SkillManager(playType);
        }
    }
}
