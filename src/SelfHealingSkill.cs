/*
 * Self-heal skill with its own cast sequence instead of base.CastSkill. CastSkill resets the
 * action, enters Casting, sets the action time (milliseconds to seconds), shows the cooldown,
 * sends a chant request, marks the response received and plays any skill animation. The use
 * request is sent later, from OnBeginSwing on the main hero. MPUseSkill and OPUseSkill schedule
 * the first-view or third-view finish after MpDelayTime. OnBeginCast is overridden empty, so
 * calling it adds nothing.
 */
using UnityEngine;

public class SelfHealingSkill : SkillBase
{
	public override void CastSkill(int[] target = null, CDict param = null)
	{
		this.Reset();
		this.action.status = EActionStatus.Casting;
		this.lastSkillTime = Time.timeSinceLevelLoad;
		this.m_hero.skillMgr.UpdateSkillAction((float)this.SkillInfo.ActionTime * 0.001f);
		// The cooldown is truncated to whole units for the UI.
		GameDispatcher.Dispatch("ui_update_cd_skill", this.m_skillid, (int)this.TimeCD);
		global::졶.점.Send(new tos_fight_chant_skill
		{
			skill_id = this.m_skillid
		});
		this.m_recvServerRsponse = true;
		// An empty SkillAction skips the animation.
		if (this.SkillInfo.SkillAction.Length != 0)
		{
			this.m_hero.modelUnit.aniCtrl.졶(this.SkillInfo.SkillAction, -1, 0f);
		}
		this.OnBeginCast();
	}

	protected override void OnBeginCast()
	{
	}

	public override void MPChantSkill()
	{
		this.m_recvServerRsponse = true;
	}

	public override void MPUseSkill(float[] pos, int[] target_ids)
	{
		this.m_recvServerRsponse = true;
		GameDispatcher.Dispatch("skill_heromain_useskill", this);
		this.m_delayUseSkillTimerId = TimerManager.SetTimeOut((float)this.SkillInfo.MpDelayTime * 0.001f, new System.Action(this.FVSkillDown));
	}

	public override void OPUseSkill(float[] pos, int[] target_ids)
	{
		this.Reset();
		this.action.status = EActionStatus.Casting;
		this.OnBeginCast();
		// Only first-view copies play the sound and finish through FVSkillDown; all others use
		// TVSkillDown.
		if (this.m_hero.isFV)
		{
			this.PlaySkillSound(this.SkillInfo.SkillSound);
			this.PlaySoundFx();
			this.m_delayUseSkillTimerId = TimerManager.SetTimeOut((float)(this.SkillInfo.MpDelayTime * 0.001f), new System.Action(this.FVSkillDown));
		}
		else
		{
			this.m_delayUseSkillTimerId = TimerManager.SetTimeOut((float)(this.SkillInfo.MpDelayTime * 0.001f), new System.Action(this.TVSkillDown));
		}
	}

	protected override void OnBeginSwing()
	{
		base.OnBeginSwing();
		if (m_hero.isHeroMain)
		{
			Logger.Log(string.Format("<color=#2ECAB7>【DJ】OnBeginSwing发送使用技能</color>"));
			this.PlaySkillSound(SkillInfo.SkillSound);
            global::졶.점.Send(new tos_fight_use_skill
			{
				skill_id = this.m_skillid
			});
		}
	}
}
