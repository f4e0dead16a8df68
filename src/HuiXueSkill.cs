/*
 * Runs a held, energy-draining skill. Energy starts at the configured maximum, and a cast is
 * refused below 75. While held as the first-view hero, energy drains by consumeUnit per second
 * until the input is released or energy hits zero. After a one-second delay it refills by
 * restoreUnit per second while no action runs. With the defaults, 300 energy lasts 2 seconds and
 * refills from empty in 8. The hero_main_energy_change event can overwrite energy from outside,
 * and the UI always receives energy as a fraction of the maximum.
 */
using System;
using UnityEngine;

public class HuiXueSkill : SkillBase
{
	private const int SKILL_ID = 10011;

	private float m_energy;

	private float maxEngery = 300f;

	private float consumeUnit = 150f;

	private float restoreUnit = 37.5f;

	private float foceUseEngery = 75f;

	private HuiXueSkillUI m_energyUI;

	private GameObject m_fakeForZaryaGun;

	private float m_energyRestoreInterval = -1f;

	private float m_energyRestoreTimer = -1f;

	public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
	{
		base.Init(skillID, hero, info);
		// CfgParms is read as "name|value" pairs separated by ';', with all spaces removed first.
		// Entries without exactly one '|' and unknown names are ignored. Values are parsed with
		// invariant culture, so "37.5" reads the same on any locale.
		TDSSKillInfo line = SGlobalConfig.skill.GetLine(skillID);
		if (line != null && !string.IsNullOrEmpty(line.CfgParms))
		{
			string[] array = line.CfgParms.Replace(" ", string.Empty).Split(new char[1]
			{
				';'
			});
			for (int i = 0; i < array.Length; i++)
			{
				string parm = array[i];
				if (string.IsNullOrEmpty(parm))
				{
					continue;
				}
				string[] pair = parm.Split('|');
				if (pair.Length == 2)
				{
					if (pair[0] == "maxEngery")
					{
						maxEngery = float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture);
					}
					else if (pair[0] == "consumeUnit")
					{
						consumeUnit = float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture);
					}
					else if (pair[0] == "restoreUnit")
					{
						restoreUnit = float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture);
					}
				}
			}
		}

		// Energy is reset to full only after parsing, so a configured maxEngery applies from the
		// start.
		m_energy = maxEngery;
		m_energyUI = new HuiXueSkillUI();
		m_energyUI.Init("UI/SkillUI/HuiXueSkillUI");
		GameDispatcher.AddEventListener<int>("hero_main_energy_change", Energy_valueChange);
	}

	public override void Release()
	{
		base.Release();
		if (m_energyUI != null)
		{
			m_energyUI.Release();
		}
		GameDispatcher.RemoveEventListener<int>("hero_main_energy_change", Energy_valueChange);
	}

	private void Energy_valueChange(int energy)
	{
		m_energy = energy;
		// The bar target is a 0–1 fraction; for example, 150 of 300 gives 0.5.
		m_energyUI.SetEnergy(m_energy / maxEngery);
	}

	public override void CastSkill(int[] target = null, CDict param = null)
	{
		// With the defaults, a cast needs at least 75 energy (a quarter of the bar) but can then
		// run until energy reaches zero.
		if (m_energy < foceUseEngery)
		{
			return;
		}
		base.CastSkill(target, param);
		if (m_hero.isHeroMain)
		{
			m_heroMain.AddForbidMove();
		}
		_ = m_hero.isFV;
		if (SkillInfo.SkillAction.Length > 0)
		{
			m_hero.modelUnit.aniCtrl.PlayAnim(SkillInfo.SkillAction);
		}
		heroModelUnit.aniCtrl.SetMixingMode("fix", set: true);
	}

	public override void MPUseSkill(float[] pos, int[] target_ids)
	{
		m_recvServerRsponse = true;
		GameDispatcher.Dispatch<SkillBase>("skill_heromain_useskill", this);
		// MpDelayTime is in milliseconds; the 0.001 factor turns it into the seconds the timer
		// expects.
		m_delayUseSkillTimerId = TimerManager.SetTimeOut(SkillInfo.MpDelayTime * 0.001f, FVSkillDown, false);
	}

	public override void OPUseSkill(float[] pos, int[] target_ids)
	{
		base.OPUseSkill(pos, target_ids);
		heroModelUnit.aniCtrl.SetMixingMode("fix", set: true);
	}

	protected override void UpdateCast()
	{
		base.UpdateCast();
		if (m_hero.isHeroMain)
		{
			UpdateInput();
		}
		if (m_hero.isFV && m_fakeForZaryaGun != null)
		{
			ExtendFuncHelper.TrySetActive(m_fakeForZaryaGun, active: true);
		}
	}

	protected override void UpdateSwing()
	{
		base.UpdateSwing();
		if (m_hero.isFV)
		{
			// This is a per-second rate scaled by frame time. The clamp at zero matters because
			// UpdateInput compares energy to exactly 0 to stop the skill.
			m_energy -= consumeUnit * Time.deltaTime;
			if (m_energy < 0f)
			{
				m_energy = 0f;
			}
			if (m_fakeForZaryaGun != null)
			{
				ExtendFuncHelper.TrySetActive(m_fakeForZaryaGun, active: true);
			}
		}
		if (m_hero.isHeroMain)
		{
			UpdateInput();
		}
	}

	private void SkillInput_KeyUp(KeyCode obj)
	{
	}

	protected override void OnEnded()
	{
		if (m_hero is HeroMain)
		{
			// The one-second refill delay is armed here, and Update counts it down.
			m_energyRestoreTimer = 1f;
			heroModelUnitMain.aniCtrl.SetMixingMode("fix", set: false);
			m_heroMain.DelForbidMove();
		}
		else
		{
			heroModelUnit.aniCtrl.SetMixingMode("fix", set: false);
		}
		if (m_hero.isFV && m_fakeForZaryaGun != null)
		{
			ExtendFuncHelper.TrySetActive(m_fakeForZaryaGun, active: false);
		}
		if (m_hero.heroData.alive)
		{
			StopSkillSound();
		}
		base.OnEnded();
	}

	protected void UpdateInput()
	{
		// Death or empty energy forces the backswing. Otherwise, a cast or swing continues only
		// while the bound key or mouse button is held.
		if (!m_hero.heroData.alive || m_energy == 0f)
		{
			action.status = EActionStatus.BackSwinging;
		}
		else if ((action.status == EActionStatus.Casting || action.status == EActionStatus.Swinging) && !IsShortcutPressed())
		{
			action.status = EActionStatus.BackSwinging;
		}
	}

	protected bool IsShortcutPressed()
	{
		// A mouseBtnId of -1 and KeyCode.None mean "no binding", so either input alone can hold
		// the skill.
		if (action.mouseBtnId != -1 && InputController.GetMouseButton(action.mouseBtnId))
		{
			return true;
		}
		return action.keyCode != KeyCode.None && InputController.GetKey(action.keyCode);
	}

	protected void RestoreEnergy()
	{
		if (m_energy < maxEngery)
		{
			m_energy += restoreUnit * Time.deltaTime;
		}
	}

	public override void Update()
	{
		base.Update();
		// Heroes not in first view keep the bar hidden and neither count down the delay nor
		// refill.
		if (!m_hero.isFV)
		{
			if (m_energyUI.isShow)
			{
				m_energyUI.Show(val: false);
			}
			return;
		}
		m_energyRestoreTimer -= Time.deltaTime;
		if (m_energy < maxEngery)
		{
			if (!m_energyUI.isShow)
			{
				m_energyUI.Show(val: true);
			}
			// Refilling needs an idle action and an expired delay. The bar target is pushed every
			// frame while below the maximum.
			if (action.status == EActionStatus.None && m_energyRestoreTimer <= 0f)
			{
				RestoreEnergy();
			}
			m_energyUI.SetEnergy(m_energy / maxEngery);
		}
		if (m_energyUI != null)
		{
			m_energyUI.Update();
		}
		if (IsShortcutPressed())
		{
			_ = action.status;
		}
	}
}
