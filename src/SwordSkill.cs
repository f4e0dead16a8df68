/*
 * Drives a two-stage sword ability with a stealth window, both for the local hero and for remote
 * copies. The local hero goes through OnBeginCast, OnBeginSwing, OnBeginBackSwing and OnEnded, and
 * each step sends a motion message whose index 1 is the stage (1 cast, 2 swing, 3 back swing),
 * followed by a delete when the skill ends. Remote copies receive these through SetMotion and
 * ApplyMotion, which dispatch to the OnMotion handlers. Those handlers keep a separate status for
 * first-person and third-person view. 졶(bool) applies or removes the stealth look, and Update
 * counts down the swing window on the UI.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

internal class SwordSkill : SkillBase
{
	/// <summary>
	/// Returned by the parameterless 졶() and written only by 졶(bool).
	/// </summary>
	private bool m_isStealth;

	/// <summary>
	/// Swing window bounds in realtimeSinceStartup seconds; both start at 0, so Update shows 0
	/// progress before any swing.
	/// </summary>
	private float m_swingStartTime;

	private float m_swingEndTime;

	/// <summary>
	/// Kept so SwitchView can replay the last stage for a new or reloaded model; after a remove,
	/// its index 1 holds 0.
	/// </summary>
	private int[] m_motionParams;

	private SwordSkillUI m_skillUI;

	/// <summary>
	/// The 10f start value is replaced by info.SwingTime at the end of Init.
	/// </summary>
	private float m_swingTime = 10f;

	/// <summary>
	/// One status per view, so a replay after a view switch runs the handlers for the other model
	/// instead of being stopped by their same-stage checks.
	/// </summary>
	private EActionStatus m_fvMotionStatus;

	private EActionStatus m_tvMotionStatus;

	[SpecialName]
	public bool 졶()
	{
		return m_isStealth;
	}

	[SpecialName]
	private EActionStatus GetMotionStatus()
	{
		if (!isFV)
		{
			return m_tvMotionStatus;
		}
		return m_fvMotionStatus;
	}

	[SpecialName]
	private void SetMotionStatus(EActionStatus status)
	{
		if (isFV)
		{
			m_fvMotionStatus = status;
		}
		else
		{
			m_tvMotionStatus = status;
		}
	}

	/// <summary>
	/// For other heroes the UI is created only when the global check passes, and SwitchView then
	/// shows it only in first-person view.
	/// </summary>
	public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
	{
		base.Init(skillID, hero, info);
		if (m_hero.isHeroMain)
		{
			m_skillUI = new SwordSkillUI();
			m_skillUI.Init("UI/SkillUI/ShadowStepSkillUI");
			m_skillUI.Show(true);
		}
		else if (global::졶.젗.졒졆.젣())
		{
			m_skillUI = new SwordSkillUI();
			m_skillUI.Init("UI/SkillUI/ShadowStepSkillUI");
			SwitchView();
		}
		m_swingTime = info.SwingTime;
	}

	/// <summary>
	/// EndSkill runs for the local hero before the UI is released; both handlers are removed from
	/// the same event name.
	/// </summary>
	public override void Release()
	{
		base.Release();
		if (m_hero.isHeroMain)
		{
			EndSkill();
		}
		if (m_skillUI != null)
		{
			m_skillUI.Release();
		}
		GameDispatcher.RemoveEventListener<HeroBase>("hero_other_switch_weapon", this.OnOtherHeroSwitchWeapon);
		GameDispatcher.RemoveEventListener<HeroBase>("hero_other_switch_weapon", this.OnMainHeroSwitchWeapon);
	}

	/// <summary>
	/// Left empty: remote casts come through the motion stages, and OnMotionCast calls the base
	/// OPUseSkill itself.
	/// </summary>
	public override void OPUseSkill(float[] pos, int[] target_ids)
	{
	}

	/// <summary>
	/// Only HeroMainGenji continues: it draws weapon 2, blocks firing until the swing starts,
	/// listens for weapon switches and sends stage 1.
	/// </summary>
	protected override void OnBeginCast()
	{
		base.OnBeginCast();
		if (!(m_hero is HeroMainGenji))
		{
			return;
		}
		m_heroMain.weaponMgr.SwitchWeapon(2, true);
		m_heroMain.AddForbidFire();
		m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(true);
		(m_hero as HeroMainGenji).졠졍 = true;
		m_hero.modelUnit.aniCtrl.졶("sword", true);
		GameDispatcher.AddEventListener<HeroBase>("hero_other_switch_weapon", this.OnMainHeroSwitchWeapon);
		global::졶.점.Send(new tos_fight_add_motion
		{
			motion = new p_motion_info
			{
				id = GetHashCode(),
				start_time = Time.realtimeSinceStartup,
				end_time = Time.realtimeSinceStartup + 20f,
				type = 1,
				motion_params = new int[2] { Skillid, 1 }
			}
		});
	}

	/// <summary>
	/// Stealth is applied again when this hero's weapon becomes id 2 while the action is Swinging;
	/// the remote twin below checks the per-view status instead.
	/// </summary>
	private void OnMainHeroSwitchWeapon(HeroBase hero)
	{
		if (m_hero == hero && action.status == EActionStatus.Swinging && hero.weaponMgr.curWeapon.id == 2)
		{
			this.졶(true);
		}
	}

	private void OnOtherHeroSwitchWeapon(HeroBase hero)
	{
		if (m_hero == hero && GetMotionStatus() == EActionStatus.Swinging && hero.weaponMgr.curWeapon.id == 2)
		{
			this.졶(true);
		}
	}

	/// <summary>
	/// The countdown starts full with a 10 label until Update takes over; stage 2 carries two extra
	/// zeros because ApplyMotion needs four entries for a swing.
	/// </summary>
	protected override void OnBeginSwing()
	{
		base.OnBeginSwing();
		if (m_hero is HeroMainGenji)
		{
			this.졶(true);
			m_swingStartTime = Time.realtimeSinceStartup;
			m_swingEndTime = m_swingStartTime + m_swingTime;
			if (m_skillUI != null)
			{
				m_skillUI.SetFirstStageProgress(1f, 10);
				m_skillUI.ShowFirstStage(true);
			}
			m_hero.modelUnit.aniCtrl.졶("sword", true);
			m_heroMain.DelForbidFire();
			global::졶.점.Send(new tos_fight_add_motion
			{
				motion = new p_motion_info
				{
					id = GetHashCode(),
					start_time = Time.realtimeSinceStartup,
					end_time = Time.realtimeSinceStartup + 20f,
					type = 1,
					motion_params = new int[4] { Skillid, 2, 0, 0 }
				}
			});
		}
	}

	/// <summary>
	/// Ends stealth, hides the countdown, detaches the listener, blocks firing again and sends
	/// stage 3.
	/// </summary>
	protected override void OnBeginBackSwing()
	{
		base.OnBeginBackSwing();
		if (m_hero is HeroMainGenji)
		{
			this.졶(false);
			if (m_skillUI != null)
			{
				m_skillUI.ShowFirstStage(false);
			}
			GameDispatcher.RemoveEventListener<HeroBase>("hero_other_switch_weapon", this.OnMainHeroSwitchWeapon);
			m_heroMain.AddForbidFire();
			global::졶.점.Send(new tos_fight_add_motion
			{
				motion = new p_motion_info
				{
					id = GetHashCode(),
					start_time = Time.realtimeSinceStartup,
					end_time = Time.realtimeSinceStartup + 20f,
					type = 1,
					motion_params = new int[2] { Skillid, 3 }
				}
			});
		}
	}

	/// <summary>
	/// Switches to weapon 3 when the checked flag is set, otherwise to weapon 1; for weapon 3 a
	/// draw effect plays now or when its model loads.
	/// </summary>
	protected override void OnEnded()
	{
		base.OnEnded();
		if (!(m_hero is HeroMainGenji))
		{
			return;
		}
		if (m_skillUI != null)
		{
			m_skillUI.ShowFirstStage(false);
		}
		this.졶(false);
		(m_hero as HeroMainGenji).졠졍 = false;
		if (!(m_hero as HeroMainGenji).졠졅)
		{
			m_heroMain.weaponMgr.SwitchWeapon(1, true);
		}
		else
		{
			m_heroMain.weaponMgr.SwitchWeapon(3, true);
			SWeaponBase swordWeapon = m_hero.weaponMgr.GetWeapon(3);
			// Enemy heroes use the "_enemy" variant of the transform name.
			System.Action playDrawEffect = delegate
			{
				if (!m_hero.isEnemy)
				{
					SEffectManager.PlayEffect(swordWeapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), true);
				}
				else
				{
					SEffectManager.PlayEffect(swordWeapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu_enemy"), true);
				}
			};
			if (swordWeapon.modelUnitMgr.modelLoaded)
			{
				playDrawEffect();
			}
			else
			{
				swordWeapon.modelUnitMgr.AddResLoadedCallBack(delegate(WeaponModelUnit unit)
				{
					// The deferred effect is skipped if the skill was released or a stage is
					// running again by the time the model loads.
					if (!released && GetMotionStatus() == EActionStatus.None)
					{
						playDrawEffect();
					}
				});
			}
		}
		m_hero.modelUnit.aniCtrl.졶("sword", (m_hero as HeroMainGenji).졠졅 || (m_hero as HeroMainGenji).졠졉);
		m_heroMain.DelForbidFire();
		global::졶.점.Send(new tos_fight_del_motion
		{
			id = GetHashCode()
		});
	}

	/// <summary>
	/// Skipped once the hero object is released; otherwise stealth ends and the listener matching
	/// the hero's role is detached.
	/// </summary>
	protected override void OnBreaked()
	{
		base.OnBreaked();
		if (m_hero.released)
		{
			return;
		}
		if (m_hero.isHeroMain)
		{
			this.졶(false);
			GameDispatcher.RemoveEventListener<HeroBase>("hero_other_switch_weapon", this.OnMainHeroSwitchWeapon);
		}
		else
		{
			this.졶(false);
			GameDispatcher.RemoveEventListener<HeroBase>("hero_other_switch_weapon", this.OnOtherHeroSwitchWeapon);
		}
	}

	/// <summary>
	/// The local hero and allies stay visible but fade: alpha 0.3, banding mode 3 on weapon 2 and
	/// on the third-person model of a HeroOther not in first-person view. Weapon 2 changes only if
	/// its model has loaded. Enemies are hidden outright, along with their buffs and weapon 2.
	/// </summary>
	public void 졶(bool stealth)
	{
		m_isStealth = stealth;
		m_hero.m_isVisible = !stealth;
		SWeaponBase weapon = m_hero.weaponMgr.GetWeapon(2);
		if (m_hero.isHeroMain || !m_hero.isEnemy)
		{
			if (m_hero is HeroOther heroOther && !heroOther.isFV)
			{
				if (stealth)
				{
					heroOther.modelUnitTV.ShowBanding(true, 3);
				}
				else
				{
					heroOther.modelUnitTV.ShowBanding(false, 0);
				}
			}
			if (stealth)
			{
				m_hero.modelUnit.SetMatAlpha(0.3f);
				if (weapon.modelUnitMgr.modelLoaded)
				{
					weapon.modelUnitMgr.ShowBanding(true, 3);
					weapon.SetMatAlpha(0.3f);
					return;
				}
			}
			else
			{
				weapon.modelUnitMgr.ShowBanding(false);
			}
		}
		else
		{
			m_hero.modelUnit.Visible = !stealth;
			m_hero.SetAllBuffVisible(!stealth);
			weapon.modelUnitMgr.Visible(!stealth);
		}
	}

	/// <summary>
	/// Example: with m_swingTime 8 and a start at 100, at 103.2 progress is 1 - 3.2/8 = 0.6 and the
	/// label shows CeilToInt(4.8) = 5; from 108 on it shows 0 and 0.
	/// </summary>
	public override void Update()
	{
		base.Update();
		if (Time.realtimeSinceStartup < m_swingEndTime)
		{
			if (m_skillUI != null)
			{
				m_skillUI.SetFirstStageProgress(1f - (Time.realtimeSinceStartup - m_swingStartTime) / m_swingTime, Mathf.CeilToInt(m_swingEndTime - Time.realtimeSinceStartup));
			}
		}
		else if (m_skillUI != null)
		{
			m_skillUI.SetFirstStageProgress(0f, 0);
		}
	}

	/// <summary>
	/// On remove, index 1 is overwritten with 0 in the caller's own array, so ApplyMotion runs the
	/// end stage, and that same array is kept for replays.
	/// </summary>
	public override void SetMotion(int[] motionParams, bool addOrRemove)
	{
		if (motionParams.Length >= 2)
		{
			if (!addOrRemove)
			{
				motionParams[1] = 0;
			}
			m_motionParams = motionParams;
			this.ApplyMotion(m_motionParams);
		}
	}

	/// <summary>
	/// Does nothing until a motion is stored and the hero model has loaded; SwitchView and the load
	/// callback call it again. A swing shorter than four entries is ignored, and unknown stages do
	/// nothing.
	/// </summary>
	private void ApplyMotion(int[] motionParams)
	{
		if (m_motionParams != null && m_motionParams.Length >= 2 && m_hero.modelUnit.modelLoaded)
		{
			switch (motionParams[1])
			{
			case 0:
				OnMotionEnded();
				break;
			case 1:
				OnMotionCast();
				break;
			case 2:
				if (motionParams.Length >= 4)
				{
					this.OnMotionSwing(motionParams[2], motionParams[3]);
				}
				break;
			case 3:
				OnMotionBackSwing();
				break;
			}
		}
	}

	/// <summary>
	/// Stealth is cleared every time, but the rest runs only if this view recorded a stage, and
	/// weapon and status are reset only for HeroOtherGenji.
	/// </summary>
	private void OnMotionEnded()
	{
		this.졶(false);
		if (this.GetMotionStatus() == EActionStatus.None)
		{
			return;
		}
		if (m_skillUI != null)
		{
			m_skillUI.ShowFirstStage(false);
		}
		if (m_hero is HeroOtherGenji)
		{
			bool flag = (m_hero as HeroOtherGenji).졠졢;
			(m_hero as HeroOtherGenji).졠졼 = false;
			if (!flag)
			{
				m_hero.weaponMgr.SwitchWeaponForce(1);
			}
			else
			{
				m_hero.weaponMgr.SwitchWeaponForce(3);
				SWeaponBase swordWeapon = m_hero.weaponMgr.GetWeapon(3);
				System.Action playDrawEffect = delegate
				{
					if (!m_hero.isEnemy)
					{
						SEffectManager.PlayEffect(swordWeapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu"), true);
					}
					else
					{
						SEffectManager.PlayEffect(swordWeapon.modelUnitMgr.GetTran("yuanshi_dazhao_bachu_enemy"), true);
					}
				};
				if (swordWeapon.modelUnitMgr.modelLoaded)
				{
					playDrawEffect();
				}
				else
				{
					swordWeapon.modelUnitMgr.AddResLoadedCallBack(delegate(WeaponModelUnit unit)
					{
						if (!released && GetMotionStatus() == EActionStatus.None)
						{
							playDrawEffect();
						}
					});
				}
			}
			m_hero.modelUnit.aniCtrl.졶("sword", flag || (m_hero as HeroOtherGenji).졠졂);
			this.SetMotionStatus(EActionStatus.None);
		}
	}

	/// <summary>
	/// Skipped if this view is already Casting; the base OPUseSkill is called last with null
	/// arguments, past this class's empty override.
	/// </summary>
	private void OnMotionCast()
	{
		if (this.GetMotionStatus() == EActionStatus.Casting)
		{
			return;
		}
		m_hero.weaponMgr.SwitchWeaponForce(2);
		m_hero.weaponMgr.curWeapon.modelUnitMgr.Visible(true);
		if (m_hero is HeroOtherGenji)
		{
			(m_hero as HeroOtherGenji).졠졼 = true;
		}
		m_hero.modelUnit.aniCtrl.졶("sword", true);
		GameDispatcher.AddEventListener<HeroBase>("hero_other_switch_weapon", this.OnOtherHeroSwitchWeapon);
		this.SetMotionStatus(EActionStatus.Casting);
		base.OPUseSkill(null, null);
	}

	/// <summary>
	/// Stealth is applied before the same-stage check so a replay restores the look; the countdown
	/// and status start only on this view's first swing, and neither parameter is read.
	/// </summary>
	private void OnMotionSwing(int swingParam1, int swingParam2)
	{
		this.졶(true);
		if (this.GetMotionStatus() == EActionStatus.Swinging)
		{
			return;
		}
		m_swingStartTime = Time.realtimeSinceStartup;
		m_swingEndTime = m_swingStartTime + m_swingTime;
		if (m_skillUI != null)
		{
			m_skillUI.SetFirstStageProgress(1f, 10);
			m_skillUI.ShowFirstStage(true);
		}
		m_hero.modelUnit.aniCtrl.졶("sword", true);
		this.SetMotionStatus(EActionStatus.Swinging);
	}

	/// <summary>
	/// The look updates on every call, while the UI, listener and status change once per view.
	/// </summary>
	private void OnMotionBackSwing()
	{
		this.졶(false);
		if (this.GetMotionStatus() != EActionStatus.BackSwinging)
		{
			if (m_skillUI != null)
			{
				m_skillUI.ShowFirstStage(false);
			}
			GameDispatcher.RemoveEventListener<HeroBase>("hero_other_switch_weapon", this.OnOtherHeroSwitchWeapon);
			this.SetMotionStatus(EActionStatus.BackSwinging);
		}
	}

	/// <summary>
	/// Shows the UI only in first-person view, then replays the stored stage for the current model.
	/// </summary>
	public override void SwitchView()
	{
		if (m_skillUI != null)
		{
			m_skillUI.Show(m_hero.isFV);
		}
		this.ApplyMotion(m_motionParams);
	}

	/// <summary>
	/// Load callback that acts only for the current heroModelUnit.
	/// </summary>
	internal override void 졶(HeroModelUnit a)
	{
		if (!(heroModelUnit != a))
		{
			SwitchView();
		}
	}
}
