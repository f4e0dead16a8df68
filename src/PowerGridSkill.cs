/*
 * Drives a channelled beam from the hero's left hand to one locked enemy. A cast needs an
 * assist-selected enemy, otherwise it shows a tip. That enemy's id becomes the target, and remote
 * plays read it from target_ids[0]. Every cast and swing frame, three line renderers are stretched
 * from hand to the enemy's chest, and the skill drops to backswing once either hero dies. Effect
 * objects are resolved from bone paths that differ between first-view and third-view rigs. A view
 * switch or model reload rebinds them, or ends the skill if no action is running.
 */
using UnityEngine;

public class PowerGridSkill : SkillBase
{
	private HeroMainRoadHog m_greyMan;

	private LineRenderer m_greyManHookEffectRow;

	private LineRenderer m_greyManHookEffectColumn;

	private LineRenderer m_greyManHookEffectAheadAll;

	private Transform m_greyManLeftHand;

	private GameObject m_fakeForZaryaGun;

	private Vector3 m_enemyHitPos;

	private int m_enemyPlayerId;

	public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
	{
		base.Init(skillID, hero, info);
		m_greyMan = hero as HeroMainRoadHog;
	}

	public override void CastSkill(int[] target = null, CDict param = null)
	{
		// Binding runs before the enemy check and base cast so the renderers and hand transform
		// exist before the first UpdateHook.
		SwitchView(m_hero.modelUnit.viewMode);
		if (m_greyMan.AssistSelectEnemy == null)
		{
			GameDispatcher.Dispatch<string>("ui_show_tip", "Not locked on enemy target");
		}
		else
		{
			// Local casts override any passed target with the locked enemy's id. OPUseSkill must
			// get that same id first in target_ids.
			m_enemyPlayerId = m_greyMan.AssistSelectEnemy.id;
			target = new int[1]
			{
				m_enemyPlayerId
			};
			heroModelUnitMain.aniCtrl.SetMixingMode("ultimate", set: true);
			base.CastSkill(target, param);
		}
	}

	public override void MPUseSkill(float[] pos, int[] target_ids)
	{
		base.MPUseSkill(pos, target_ids);
		// SwitchView leaves the effect object inactive. It is turned on here once the server
		// confirms the cast, and straight away for other players.
		ExtendFuncHelper.TrySetActive(m_fakeForZaryaGun, active: true);
	}

	public override void OPUseSkill(float[] pos, int[] target_ids)
	{
		SwitchView(m_hero.modelUnit.viewMode);
		ExtendFuncHelper.TrySetActive(m_fakeForZaryaGun, active: true);
		m_enemyPlayerId = target_ids[0];
		base.OPUseSkill(pos, target_ids);
		heroModelUnit.aniCtrl.SetMixingMode("ultimate", set: true);
	}

	protected override void UpdateCast()
	{
		base.UpdateCast();
		_ = m_hero.isHeroMain;
		UpdateInput();
		UpdateHook();
	}

	protected override void OnEnded()
	{
		base.OnEnded();
		if (m_hero is HeroMain)
		{
			heroModelUnitMain.aniCtrl.SetMixingMode("ultimate", set: false);
		}
		else
		{
			heroModelUnit.aniCtrl.SetMixingMode("ultimate", set: false);
		}
		if (m_fakeForZaryaGun != null)
		{
			ExtendFuncHelper.TrySetActive(m_fakeForZaryaGun, active: false);
		}
		if (m_hero.heroData.alive)
		{
			StopSkillSound();
		}
	}

	protected override void UpdateSwing()
	{
		base.UpdateSwing();
		if (m_hero.isHeroMain)
		{
			// Only the local hero turns to face the target; the lookup repeats each frame by
			// stored id.
			m_greyMan.LookAtSmooth(global::졶.WorldManager.singleton.GetHero(m_enemyPlayerId).modelUnit.centerPos);
		}
		UpdateInput();
		UpdateHook();
	}

	protected void UpdateHook()
	{
		Debug.Log("UpdateHook ------------------------------------------- ");
		Vector3 b = m_greyManLeftHand.position;
		if (global::졶.WorldManager.singleton.GetHero(m_enemyPlayerId).isHeroMain)
		{
			m_enemyHitPos = global::졶.WorldManager.singleton.GetHero(m_enemyPlayerId).modelUnit.chestPos;
		}
		else
		{
			m_enemyHitPos = global::졶.WorldManager.singleton.GetHero(m_enemyPlayerId).modelUnit.chestPos;
		}
		// In first view the beam renders through the hero's own camera. The chest position is
		// projected to screen space through the main camera, then back into world space through
		// fvCamera, so the beam end lines up on screen.
		if (m_hero.modelUnit.viewMode == EUnitViewMode.FV)
		{
			m_enemyHitPos = CameraManager.singleton.WorldToScreenPoint(global::졶.WorldManager.singleton.GetHero(m_enemyPlayerId).modelUnit.chestPos);
			m_enemyHitPos = m_hero.fvCamera.ScreenToWorldPoint(m_enemyHitPos);
		}
		// All three renderers share the same two endpoints: index 0 at the hand and index 1 at the
		// enemy.
		m_greyManHookEffectRow.SetPosition(0, b);
		m_greyManHookEffectRow.SetPosition(1, m_enemyHitPos);
		m_greyManHookEffectColumn.SetPosition(0, b);
		m_greyManHookEffectColumn.SetPosition(1, m_enemyHitPos);
		m_greyManHookEffectAheadAll.SetPosition(0, b);
		m_greyManHookEffectAheadAll.SetPosition(1, m_enemyHitPos);
	}

	protected void UpdateInput()
	{
		if (!m_hero.heroData.alive || !global::졶.WorldManager.singleton.GetHero(m_enemyPlayerId).heroData.alive)
		{
			action.status = EActionStatus.BackSwinging;
		}
	}

	/// <summary>
	/// The first-view rig keeps the hand at the transform root, while the third-view rig has the
	/// full bone chain and the _enemy-suffixed effect. Each field is reassigned so later frames use
	/// the current rig.
	/// </summary>
	private void SwitchView(EUnitViewMode viewMode)
	{
		if (viewMode == EUnitViewMode.FV)
		{
			m_fakeForZaryaGun = m_hero.modelUnit.transform.Find("Bip_LeftHand/luba_dazhao_lei").gameObject;
			m_greyManHookEffectRow = m_hero.modelUnit.transform.Find("Bip_LeftHand/luba_dazhao_lei/line_shandian/line_shandian").GetComponent<LineRenderer>();
			m_greyManHookEffectColumn = m_hero.modelUnit.transform.Find("Bip_LeftHand/luba_dazhao_lei/line_shandian/line_xian").GetComponent<LineRenderer>();
			m_greyManHookEffectAheadAll = m_hero.modelUnit.transform.Find("Bip_LeftHand/luba_dazhao_lei/line_shandian/line_xulie").GetComponent<LineRenderer>();
			m_greyManLeftHand = m_hero.modelUnit.transform.Find("Bip_LeftHand");
		}
		else
		{
			m_fakeForZaryaGun = m_hero.modelUnit.transform.Find("Bip_Hips/Bip_Spine/Bip_Chest/Bip_Neck/Bip_LeftShoulder/Bip_LeftUpperArm/Bip_LeftLowerArm/Bip_LeftHand/luba_dazhao_lei_enemy").gameObject;
			m_greyManHookEffectRow = m_hero.modelUnit.transform.Find("Bip_Hips/Bip_Spine/Bip_Chest/Bip_Neck/Bip_LeftShoulder/Bip_LeftUpperArm/Bip_LeftLowerArm/Bip_LeftHand/luba_dazhao_lei_enemy/line_shandian/line_shandian").GetComponent<LineRenderer>();
			m_greyManHookEffectColumn = m_hero.modelUnit.transform.Find("Bip_Hips/Bip_Spine/Bip_Chest/Bip_Neck/Bip_LeftShoulder/Bip_LeftUpperArm/Bip_LeftLowerArm/Bip_LeftHand/luba_dazhao_lei_enemy/line_shandian/line_xian").GetComponent<LineRenderer>();
			m_greyManHookEffectAheadAll = m_hero.modelUnit.transform.Find("Bip_Hips/Bip_Spine/Bip_Chest/Bip_Neck/Bip_LeftShoulder/Bip_LeftUpperArm/Bip_LeftLowerArm/Bip_LeftHand/luba_dazhao_lei_enemy/line_shandian/line_xulie").GetComponent<LineRenderer>();
			m_greyManLeftHand = m_hero.modelUnit.transform.Find("Bip_Hips/Bip_Spine/Bip_Chest/Bip_Neck/Bip_LeftShoulder/Bip_LeftUpperArm/Bip_LeftLowerArm/Bip_LeftHand");
		}
		ExtendFuncHelper.TrySetActive(m_greyManHookEffectRow.gameObject, active: true);
		ExtendFuncHelper.TrySetActive(m_greyManHookEffectColumn.gameObject, active: true);
		ExtendFuncHelper.TrySetActive(m_greyManHookEffectAheadAll.gameObject, active: true);
		ExtendFuncHelper.TrySetActive(m_fakeForZaryaGun, active: false);
	}

	public override void SwitchView()
	{
		if (m_hero.modelUnit.modelLoaded)
		{
			UpdateFPV();
			return;
		}
		// If the model is still loading, the rebind waits for the load callback instead.
		m_hero.modelUnit.AddResLoadedCallBack(OnModelResLoaded);
	}

	internal override void OnModelResLoaded(HeroModelUnit m)
	{
		// Callbacks from any other model unit are ignored, so only this hero's reload triggers a
		// rebind.
		if (heroModelUnit != m)
		{
			return;
		}
		base.OnModelResLoaded(m);
		UpdateFPV();
	}

	private void UpdateFPV()
	{
		Debug.Log("m_action.status  =================================== " + m_action.status);
		// With no action running, a reload ends the skill. Otherwise, the effects, animation and
		// mixing mode are reapplied to the newly loaded rig.
		if (m_action.status == EActionStatus.None)
		{
			if (effect != null)
			{
				effect.Stop(keepActive: false);
			}
			OnEnded();
		}
		else
		{
			SwitchView(m_hero.modelUnit.viewMode);
			ExtendFuncHelper.TrySetActive(m_fakeForZaryaGun, active: true);
			m_hero.modelUnit.aniCtrl.PlayAnim(SkillInfo.SkillAction);
			m_hero.modelUnit.aniCtrl.SetMixingMode("ultimate", set: true);
		}
	}
}
