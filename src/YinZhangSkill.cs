/*
 * Chant-style skill with a landing phase. CastSkill enters Casting, updates the UI cooldown, sends
 * a chant request and calls OnBeginCast, which for the main hero ends any jump and sets a downward
 * gravity speed. UpdateSwing waits until the hero lands or dies. On landing it switches to
 * BackSwinging, plays the sound, animation and own-camp effect, and sends the use-skill request.
 * Chant replies and other players' use play the action and the opposing-camp effect.
 */
using System;
using UnityEngine;

public class YinZhangSkill : SkillBase
{
    private float speed = 5f;

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        this.Reset();
        this.action.status = EActionStatus.Casting; //进入吟唱状态
        lastSkillTime = Time.timeSinceLevelLoad;
        // ActionTime is in milliseconds, so 1500 becomes 1.5 seconds.
        m_hero.skillMgr.UpdateSkillAction(this.SkillInfo.ActionTime * 0.001f);
        // The cast to int truncates, so a TimeCD of 7.8 shows as 7.
        GameDispatcher.Dispatch<int, int>("ui_update_cd_skill", m_skillid, (int)TimeCD); //清唱技能
        NetLayer.Send(new tos_fight_chant_skill() { skill_id = m_skillid });
        // Cleared after the request is sent; MPChantSkill and OPChantSkill set it again.
        this.m_recvServerRsponse = false;

        this.OnBeginCast();
        if (this.SkillInfo.SkillSoundFx != null && this.SkillInfo.SkillSoundFx.Length > 0)
            m_hero.PlaySoundFx(SkillInfo.SkillSoundFx[UnityEngine.Random.Range(0, SkillInfo.SkillSoundFx.Length)], false);
    }


    public override void MPChantSkill()
    {
        this.m_recvServerRsponse = true; //这里，表示服务器已经掐死动作了
        m_hero.modelUnit.aniCtrl.PlayAction(this.SkillInfo.SkillAction, -1, 0);
    }

    public override void OPChantSkill()
    {
        this.m_recvServerRsponse = true; //这里，表示服务器已经掐死动作了
        m_hero.modelUnit.aniCtrl.PlayAction(this.SkillInfo.SkillAction, -1, 0);
    }

    /// <summary>
    /// The main player's effect and request come from UpdateSwing on landing instead.
    /// </summary>
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
    }

    //播放技能表现
    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        this.action.status = EActionStatus.BackSwinging;
        SEffectTimeout normalEffect = SEffectManager.singleton.GetEffect<SEffectTimeout>(this.SkillInfo.TVClientEffect.ExGetOpCampEffect());
        UnityEngine.Debug.Log("use ultimate2");
        m_hero.modelUnit.aniCtrl.PlayAction("ultimate2", -1, 0f);
        if (normalEffect != null)
        {
            // Placed at the hero's world position under the scene's effects parent, and lasts
            // TimeCD.
            normalEffect.Init(global::졶.SceneManager.singleton.m_effectsParent, m_hero.position, Space.World, 0, TimeCD, "");
            normalEffect.Play();
        }
        
        
    }

    protected override void OnBeginCast()
    {
        // Only the main hero changes its own movement.
        if (!this.m_hero.isHeroMain) return;
        //吟唱力场的时候，强制切断跳跃，在跳跃状态的时候就先落地
        this.heroModelUnitCtrlMain.jumpCtrl.FinishedJump();

        //上马移动速度
        this.heroModelUnitMain.gravity.SetSpeed(0 - speed);
    }


    protected override void UpdateSwing()
    {
        // If the hero dies, it goes straight to BackSwinging without sending a use request or
        // playing effects.
        if (!this.m_hero.heroData.alive)
        {
            this.action.status = EActionStatus.BackSwinging;
            return;
        }
        // Landing ends the chant: the server request and the own-camp effect happen only at this
        // point.
        if (this.heroModelUnitMain.isGround)
        {
            this.action.status = EActionStatus.BackSwinging;
            this.PlaySkillSound(this.SkillInfo.SkillSound);


            SEffectTimeout normalEffect = SEffectManager.singleton.GetEffect<SEffectTimeout>(this.SkillInfo.FVClientEffect.ExGetMyCampEffect());
            m_hero.modelUnit.aniCtrl.PlayAction("ultimate2", -1, 0f);

            NetLayer.Send(new tos_fight_use_skill() { skill_id = m_skillid });

            if (normalEffect != null)
            {
                normalEffect.Init(global::졶.SceneManager.singleton.m_effectsParent, m_hero.position, Space.World, 0, TimeCD, "");
                normalEffect.Play();
            }
        }
    }
}
