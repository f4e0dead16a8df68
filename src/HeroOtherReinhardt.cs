/*
 * Extends the other-player hero for this hero type with one auxiliary servant and a skill camera
 * view. The first ServantReinhardt added is kept as servant id 0 and has its barrier state
 * refreshed on attach and on level-up. SwitchSkillTV enters the skill camera mode, and
 * SwitchSkillFV fades it out and returns to first person after 0.15 seconds through a timer whose
 * id the switch methods cancel first.
 */
using UnityEngine;

public class HeroOtherReinhardt : HeroOther
{
	private ServantReinhardt m_servantAuxiliary;

	private BarrierFiledSkill m_skBarrierFiled;

	private int m_nSwitchFVTimerID;

	private BarrierFiledSkill skBarrierFiled
	{
		get { return m_skBarrierFiled ?? (m_skBarrierFiled = skillMgr.GetSkill<BarrierFiledSkill>()); }
	}

	public override void AddServant(Servant servant)
	{
		base.AddServant(servant);
		// Only the first servant that is a ServantReinhardt is kept here; later ones reach only
		// the base handling.
		if (m_servantAuxiliary == null)
		{
			m_servantAuxiliary = servant as ServantReinhardt;
			if (m_servantAuxiliary != null)
			{
				m_servantAuxiliary.UpdateBarrierState();
			}
		}
	}

	public override Servant GetServant(int id)
	{
		if (id == 0)
		{
			return m_servantAuxiliary;
		}

		return base.GetServant(id);
	}

	internal override void LevelUp(int lv)
	{
		base.LevelUp(lv);
		if (m_servantAuxiliary != null)
		{
			m_servantAuxiliary.UpdateBarrierState();
		}
	}

    public override void ShowModelUnitTV()
    {
        if (modelTV.IsNullOrEmpty())
        {
            return;
        }

		unitMgr.ShowModelUnit<HeroModelUnitOtherReinhardt>(modelTV);
	}

	public override void SwitchTV()
	{
		// -1 marks no pending timer; cancelling stops a delayed SwitchSkillFV callback from
		// undoing this switch.
		if (m_nSwitchFVTimerID != -1)
		{
			TimerManager.RemoveTimeOut(m_nSwitchFVTimerID);
			m_nSwitchFVTimerID = -1;
		}

		m_isSkillTV = false;
		base.SwitchTV();
	}

	public override void SwitchFV()
	{
		if (m_nSwitchFVTimerID != -1)
		{
			TimerManager.RemoveTimeOut(m_nSwitchFVTimerID);
			m_nSwitchFVTimerID = -1;
		}

		m_isSkillTV = false;
		base.SwitchFV();
	}

	public void SwitchSkillTV()
	{
		if (m_nSwitchFVTimerID != -1)
		{
			TimerManager.RemoveTimeOut(m_nSwitchFVTimerID);
			m_nSwitchFVTimerID = -1;
		}

		if (isFV)
		{
			// SwitchTV clears m_isSkillTV, which is why the flag is set only at the end.
			SwitchTV();
			//停止开火
			weaponMgr.StopAni();
			modelUnit.aniCtrl.SetTrigger("stopAttack");
		}

		CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraOtherSkillMode>();
		(modelUnit as HeroModelUnitOtherReinhardt).AttachSceneCameraShieldOpen();

		m_isSkillTV = true;
	}

	public void SwitchSkillFV()
	{
		if (m_nSwitchFVTimerID != -1)
		{
			TimerManager.RemoveTimeOut(m_nSwitchFVTimerID);
			m_nSwitchFVTimerID = -1;
		}

		if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
		{
			var skillMode = CameraManager.singleton.cameraCtrl.curMode as SceneCameraOtherSkillMode;
			skillMode.PlayFadeOut();

			// After 0.15 s the switch happens only if the camera is still in skill mode;
			// base.SwitchFV is called directly, skipping this class's timer cancel and flag reset.
			m_nSwitchFVTimerID = TimerManager.SetTimeOut(0.15f, () => {
				if (CameraManager.singleton.cameraCtrl.curMode is SceneCameraOtherSkillMode)
				{
					CameraManager.singleton.cameraCtrl.curMode.SetTarget(null);
					base.SwitchFV();
					CameraManager.singleton.cameraCtrl.SwitchMode<SceneCameraMode_HeroMainFV>();
					modelUnit.AttachSceneCamera();
				}
			});
		}

		// The flag clears at once, before the delayed camera switch.
		m_isSkillTV = false;
	}

	private bool m_isSkillTV = false;
	public override bool isSkillTV
	{
		get { return m_isSkillTV; }
	}

	public override void Release(bool cache)
	{
		base.Release(cache);
		m_servantAuxiliary = null;
	}
}
