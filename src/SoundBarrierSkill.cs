/*
 * Runs a skill through its cast, server response and use phases. CastSkill sets the action to
 * casting, starts the cooldown UI, sends a chant request and plays the animation. The use phase
 * then starts a timer for the skill-down step after MpDelayTime. The main hero takes the MP path
 * and other players the OP path, and the swing start sends the use request for the main hero.
 */
using UnityEngine;

public class SoundBarrierSkill : SkillBase
{
    public override void CastSkill(int[] target = null, CDict param = null)
    {
        Reset();
        action.status = EActionStatus.Casting;
        lastSkillTime = Time.timeSinceLevelLoad;
        // Config times are in milliseconds: an ActionTime of 1500 gives 1.5 seconds.
        m_hero.skillMgr.UpdateSkillAction(SkillInfo.ActionTime*0.001f);

        GameDispatcher.Dispatch("ui_update_cd_skill", m_skillid, (int)TimeCD);
        global::Global.Send(new tos_fight_chant_skill() { skill_id = m_skillid });
        // The response flag is set right after sending, without waiting for a reply.
        m_recvServerRsponse = true;
        // The animation is played only when the skill config names one.
        if (SkillInfo.SkillAction.Length > 0)
            m_hero.modelUnit.aniCtrl.PlayAnimationNotLoop_empty(SkillInfo.SkillAction,-1,0); 
        OnBeginCast();
    }

    protected override void OnBeginCast()
    {
        if (m_hero.isHeroMain)
        {  

        }    
    }

    public override void MPChantSkill()
    {
        m_recvServerRsponse = true;

    }
    /// <summary>
    /// 仅自己有效
    /// </summary>    
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        m_recvServerRsponse = true;

        GameDispatcher.Dispatch<SkillBase>("skill_heromain_useskill", this);
        
        // The timer ID is kept so the pending skill-down step can be referred to later.
        m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime*0.001f, FVSkillDown);
    }

    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        Reset();


        action.status = EActionStatus.Casting;



        OnBeginCast();
        // A first-view hero also hears the skill sound and effects and runs the FV skill-down
        // step; all others run the TV step.
        if (m_hero.isFV)
        {
            PlaySkillSound(this.SkillInfo.SkillSound);
            PlaySoundFx();
            m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, FVSkillDown);
        }
        else
        {
            m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, TVSkillDown);
        }
    }

  

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();

        if (m_hero.isHeroMain)
        {
            Logger.Log(string.Format("<color=#2ECAB7>【DJ】OnBeginSwing发送使用技能</color>"));

            PlaySkillSound(this.SkillInfo.SkillSound);

            // Only the main hero sends the use request, and it does so when the swing starts.
            global::Global.Send(new tos_fight_use_skill() { skill_id =  m_skillid});
        }
    }
}
