/*
 * Defines Pharah's local hero, its first-person model, the third-person model used for other
 * players, and the other-player hero. HeroMainPharah interrupts the rocket skill when a listed
 * buff arrives. HeroModelUnitMainPharah plays landing animations on the frame the model touches
 * ground. HeroModelUnitOtherPharah adds wing and glow objects shown while flying, a falling corpse
 * after an airborne death, and shader and outline handling that covers the wing renderer as well
 * as the body renderers. ShowBanding, UpdateHpBanding and UpdateOutLine share the banding state
 * fields and the outline colour.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 英雄-法拉
/// </summary>
public class HeroMainPharah : HeroMain
{
	public static int M_HeroID = 1002; //辅助绑定表

	/// <summary>
	/// Compared against every incoming buff_id in BreakByBuff.
	/// </summary>
	public int[] buffCanBreak = new int[] {
		10113,//冰冻 
		10089,//睡眠
		10031,//定身
	};
		
	#region 生命周期
	public HeroMainPharah():base()
	{
		
	}

	public override void Init(HeroInitParam param)
	{
		base.Init(param);
	}
    public override void SetBuff(p_actor_buff_toc[] buffList)
    {
        base.SetBuff(buffList);
		// Runs after the base has applied the buff list; any matching buff interrupts the rocket
		// skill.
		BreakByBuff(buffList);
    }
	#endregion

	#region set methods
	public void BreakByBuff(p_actor_buff_toc[] buffList)
	{
		for (int i = 0; i < buffList.Length; i++)
		{
			for (int j = 0; j < buffCanBreak.Length; j++)
			{
				// There is no break after a match, so BreakSkill runs once per matching pair, for
				// example twice if two listed buffs arrive in one list.
				if (buffCanBreak[j] == buffList[i].buff_id)
				{
					skillMgr.GetSkill<RocketSkill>().BreakSkill();
				}
			}
		}
	}
	#endregion

    public override void ShowModelUnitFV()
    {
        // Nothing is shown when no first-person model name is set.
        if (modelFV.IsNullOrEmpty()) return;
		unitMgr.ShowModelUnit<HeroModelUnitMainPharah>(modelFV);
    }
}

/// <summary>
/// 英雄-法拉 本地玩家模型
/// </summary>
public class HeroModelUnitMainPharah : HeroModelUnitMain
{
	bool waitAni = false;//是否正在等落地播跳起 一次跳跃落地只播一次 主要防止连续跳

	public override void JumpFinished()
	{
		// A jump finish reported while airborne is ignored; landing is also caught by the ground
		// transition in Update.
		if (isGround)
		{
			base.JumpFinished();
		}
	}

	public override void Update()
	{
		// isGround is sampled before base.Update, so a change from false to true marks the single
		// landing frame.
		var lastIsGround = isGround;
		base.Update();
		if (lastIsGround != isGround && isGround)
		{
			// In third-person view the TV model handles the landing; otherwise the first-person
			// model plays its landing animation.
			if (InThirdViewMode())
			{
				m_tvModel.JumpFinished();
			}
			else
			{
				aniCtrl.PlayAni("jumpHuanchong");
			}
		}
	}

    public override void Revive()
    {  
		base.Revive();
		aniCtrl.PlayAni("ultimate2");
    }
}

/// <summary>
/// 英雄-法拉 第三人称模型，用于其他人模型
/// </summary>
public class HeroModelUnitOtherPharah : HeroModelUnitOtherTV
{
	#region 私有字段
	private const string jetpackEffect = "jetpack";
	private GameObject m_objWing = null;
	private GameObject m_objWing1 = null;
	private GameObject objGuang;
	private GameObject objGuang2;
	private GameObject objGuang_enemy;
	private GameObject objGuang2_enemy;

	private float m_fDieSpeed = 0; // 落地速度
	#endregion
	SkinnedMeshRenderer m_smrWing;
    #region get set
    /// <summary>
    /// Filled on first access through rocketSkill; a null lookup is retried on the next access.
    /// </summary>
    RocketSkill rocket;
	RocketSkill rocketSkill
	{
		get
		{
			if (rocket == null)
			{ 
				rocket = m_hero.skillMgr.GetSkill<RocketSkill>();
			}
			return rocket;
		}
	}
	#endregion
	#region override method
	protected override void SetGO(GameObject go)
	{
		// The wing renderer is cached before base.SetGO runs; ShowBanding and UpdateOutLine apply
		// shaders and outline colours to it as well as to the body.
		m_smrWing = GameObjectHelper.FindChildByTraverse(go.transform, "chibang").GetComponent<SkinnedMeshRenderer>();
		base.SetGO(go);
		m_objWing = GameObjectHelper.FindChildByTraverse(go.transform, "chibang").gameObject;
		m_objWing1 = GameObjectHelper.FindChildByTraverse(go.transform, "chibang1").gameObject;
		if (m_objWing != null)
		{
			m_objWing.TrySetActive(false);
		}
		if (m_objWing1!=null)
		{
			m_objWing1.TrySetActive(false);
		}
		// The glow objects are searched under gameObject after base.SetGO, not under go. All four
		// start hidden until ShowFlyEffect shows them.
		objGuang = GameObjectHelper.FindChildByTraverse(gameObject.transform, "guang").gameObject;
		objGuang2 = GameObjectHelper.FindChildByTraverse(gameObject.transform, "guang2").gameObject;
		objGuang_enemy = GameObjectHelper.FindChildByTraverse(gameObject.transform, "guang_enemy").gameObject;
		objGuang2_enemy = GameObjectHelper.FindChildByTraverse(gameObject.transform, "guang2_enemy").gameObject;

		objGuang.TrySetActive(false);
		objGuang2.TrySetActive(false);
		objGuang_enemy.TrySetActive(false);
		objGuang2_enemy.TrySetActive(false);
	}

	public override void  Fly()
	{
		base.Fly();
		ShowFlyEffect(true);
	}

	public void ShowFlyEffect(bool isshow)
	{
		// Wings follow isshow. Of the two glow pairs, only the one matching the hero's team is
		// shown: with isshow true on an enemy, guang_enemy and guang2_enemy turn on and guang and
		// guang2 stay off.
		if (m_objWing != null)
		{
			m_objWing.TrySetActive(isshow);
		}
		if (m_objWing1 != null)
		{
			m_objWing1.TrySetActive(isshow);
		}

		// 红色光圈
		objGuang.TrySetActive(isshow && !m_hero.isEnemy);
		objGuang2.TrySetActive(isshow && !m_hero.isEnemy);
		objGuang_enemy.TrySetActive(isshow && m_hero.isEnemy);
		objGuang2_enemy.TrySetActive(isshow && m_hero.isEnemy);
	}

	public override void JumpFinished()
	{
		// After a jump ends, the wings stay visible only while the hero is flying and the rocket
		// skill action is not None.
		base.JumpFinished();

		// 火箭状态中，飞行状态时，激活翅膀 
		 ShowFlyEffect( m_hero != null && m_hero.skillMgr != null 
			&& m_hero.status.fly 
			 && m_hero.skillMgr.GetSkill<RocketSkill>().action.status != EActionStatus.None);
	}

	protected override void UpdateDiePos()
	{
		// Drops the corpse with an acceleration of 10 units/s² until it reaches dieGroundPos,
		// which Die records. At 0.1 s frames the speed goes 1, 2, 3 and the drop per frame 0.1,
		// 0.2, 0.3. On reaching ground the height is clamped, the speed is reset and dead2 plays;
		// at or below ground nothing happens.
		if (hero.position.y > dieGroundPos.y)
		{
			m_fDieSpeed += 10f * Time.deltaTime;
			Vector3 pos = hero.position;
			pos.y -= m_fDieSpeed * Time.deltaTime;
			if (pos.y < dieGroundPos.y)
			{
				pos.y = dieGroundPos.y;
				m_fDieSpeed = 0;
				aniCtrl.PlayAni("dead2");
			}
			SetPosNow(pos);
		}
	}

	/// <summary>
	/// 防止播放被攻击后被打开火箭筒
	/// </summary>
	public override void Behit(HeroBeHitParam param)
	{
		if (gameObject != null)
		{
			// 受击动作
			if (Time.realtimeSinceStartup - m_LastHitTime > m_hero.heroCfg.HitPlayTime)
			{
				// Hit animations are limited to one per heroCfg.HitPlayTime seconds. A
				// bullet-specific BeHitAction takes priority; otherwise behit plays on foot and
				// behit2 while flying.
				var bullet = ConfigManager.GetConfig<ConfigBullet>().GetLine(param.bulletId);
				if (bullet != null && !bullet.BeHitAction.IsNullOrEmpty())
				{
					aniCtrl.PlayAni(bullet.BeHitAction);
				}
				else if (!status.fly)
				{
					aniCtrl.PlayAni("behit");
				}
				else
				{
					aniCtrl.PlayAni("behit2");
				}
				m_LastHitTime = Time.realtimeSinceStartup;
			}

			// Hits from the local main hero with the Zarya bullet still play the animation above
			// but get no hit effect.
			if (param.attacker.isHeroMain && param.bulletId == WeaponUnitGunZarya.BULLET_ID) return;
			// 受击特效
			var hitPos = param.hitPos;
			// The effect is chosen by bullet and body part. Its callback rescales it by its
			// distance to the local main hero, using the body part's material line, unless
			// HitEffectRange is 0 or 1.
			string effectName = SEffectManager.GetPlayerHitEffect(param.bulletId, param.hitInfo.bodyPart, true);
			var effect = SEffectManager.singleton.GetEffect<SEffectTimeAndScale>(effectName);
			if (effect != null)
			{
				ConfigMaterialLine line = ConfigManager.GetConfig<ConfigMaterial>().GetLine(param.hitInfo.bodyPart);
				effect.Init(null, hitPos, Space.World);
				effect.Play();
				effect.SetCallBack(_ =>
				{
					if (HeroMain.singleton != null && HeroMain.singleton.modelUnit != null && null != line
						&& 0 != line.HitEffectRange && 1 != line.HitEffectRange)
					{
						effect.transform.localScale = SEffectManager.getHitScale(
							Vector3.Distance(HeroMain.singleton.centerPos, effect.transform.position), line.HitEffectMin, line.HitEffectMax, line.HitEffectRange);
					}
				});
			}
		}
	}
	/// <summary>
	/// hero 死亡
	/// </summary>
	public override void Die(HeroDieParam param)
	{
		if (gameObject == null)
		{
			return;
		}
		// Climb and hook are ended before status.Reset clears their flags.
		if (status.climb)
		{
			ClimbFinished();
		}
		if (status.hook)
		{
			HookFinished();
		}
		// The ground below the death point; UpdateDiePos drops an airborne corpse down to it.
		dieGroundPos = global::졶.SceneManager.GetGround(position);
		m_lastIsMove = true;
		m_lastIsJump = false;
		aniCtrl.SetFloatValue("horizAngle", 0.5f);
		EnableCollider(false);
		aniCtrl.SetIsJump(false);

		status.Reset();
		// 死亡动画
		// 死亡特效
		bool isFly = aniCtrl.GetBool("fly");
		if (hero.heroCfg.HasWing)
		{
			aniCtrl.SetBool("fly", false);
		}
		// 即死
		bool isJustKill = param.dieInfo.part == 1;
		// dieInfo.part 1 marks an instant kill; isUnderAtk is always passed as false.
		bool isUnderAtk = false;
		// Ground deaths pick an animation from facing, position and killer position, and drop any
		// banding. Airborne deaths play dead1 and then land with dead2 through UpdateDiePos.
		if (!isFly)
		{
			// 地面死法
			var aniName = DieFromGroundAni.GetDieAniName(this.transform.forward, position, param.killerPos,isJustKill, isUnderAtk);
			ShowBanding(false, 0);
			aniCtrl.PlayAni(aniName);
		}
		else
		{
			// 空中死法
			aniCtrl.PlayAni("dead1");
		}
	}
	#endregion
	/// <summary>
	/// 是否显示透视 行尸特殊处理
	/// </summary>
	public override void ShowBanding(bool isShow, int type, List<SkinnedMeshRenderer> smr = null)
	{
		// When hiding banding on an enemy, the banding is kept while the local main hero has buff
		// 10053 or its IRSearchEnemySkill_Hanzocs action is swinging.
		if (!isShow && HeroMain.singleton != null && hero.isEnemy)
		{
			if (HeroMain.singleton.HasBuff(10053))
			{
				return;
			}
			var cs = HeroMain.singleton.skillMgr.GetSkill<IRSearchEnemySkill_Hanzocs>();
			if (cs != null && cs.action.status == EActionStatus.Swinging)
			{
				return;
			}
		}
		if (smr == null)
			smr = this.m_smr;
		var model = this.m_smrWing;
		// Needs a non-empty renderer list and the wing renderer. A repeated call with the same
		// visibility and style returns early.
		if (smr != null && model != null && smr.Count != 0)
		{
			if (this.m_bIsShowBanding == isShow && type == this.m_showBandStyle)
			{
				return;
			}
			// The previous state is saved for a later restore, except while the current style is
			// PlantShadow; the state saved before entering PlantShadow is therefore kept.
			if (m_showBandStyle != (int)eBandSty.PlantShadow)
			{
				m_bIsShowBandingLast = m_bIsShowBanding;
				m_showBandStyleLast = m_showBandStyle;
			}
			m_bIsShowBanding = isShow;
			m_showBandStyle = type;
			// The Xray style swaps the shader even when isShow is false. Xray and PlantShadow
			// share the XRay shader, HPEdge uses the friend HP tip shader, AlphaEdge the one-sided
			// transparent shader, and any other style plain banding.
			if (isShow || m_showBandStyle == (int)eBandSty.Xray)
			{
				string shaderName = "";
				if (m_showBandStyle == (int)eBandSty.Xray || m_showBandStyle == (int)eBandSty.PlantShadow)
				{
					shaderName = "FPS/Texture_Banding_XRay";

				}
				else if (m_showBandStyle == (int)eBandSty.HPEdge)
				{
					shaderName = "FPS/Texture_Color_FriendHpTip_Alpha";
				}
				else if (m_showBandStyle == (int)eBandSty.AlphaEdge)
				{
					shaderName = "FPS/Transparent_AlphaSet_OneSide";
				}
				else
				{
					shaderName = "FPS/Texture_Banding";
				}
				Shader shader = ResourceManager.LoadShader(shaderName);
				if (shader)
				{
					for (int i = 0; i < smr.Count; i++)
					{
						smr[i].gameObject.ReplaceShader("", null, shader, smr[i].useLightProbes, true);
						UpdateHpBanding(smr[i]);
					}
					// The wing renderer gets the same shader and HP outline as the body.
					model.gameObject.ReplaceShader("", null, shader, model.useLightProbes, true);
					UpdateHpBanding(model);
				}
			}
			else
			{
				// Restoring prefers the cached original shader and outline colour. Without one,
				// living enemies get the banding shader and everyone else the plain texture, and
				// outline widths are reset.
				if (this.m_orginShader != null)
				{
					for (int i = 0; i < smr.Count; i++)
					{
						smr[i].gameObject.ReplaceShader("", null, this.m_orginShader, smr[i].useLightProbes, true);
						UpdateOutLine(smr[i].gameObject, m_orginOutLineColor);
					}
					model.gameObject.ReplaceShader("", null, this.m_orginShader, model.useLightProbes, true);
					RestOutLine(model.gameObject, m_orginOutLineColor);
				}
				else
				{
					string shaderName = hero.isEnemy && hero.heroData.alive ? "FPS/Texture_Banding" : "FPS/Texture";
					Shader shader = ResourceManager.LoadShader(shaderName);
					if (shader)
					{
						for (int i = 0; i < smr.Count; i++)
						{
							smr[i].gameObject.ReplaceShader("", null, shader, smr[i].useLightProbes, true);
							RestOutLine2(smr[i].gameObject, m_orginOutLineColor);
						}
					}
					if (shader)
					{
						model.gameObject.ReplaceShader("", null, shader, model.useLightProbes, true);
					}
					// The wing gets the fixed 0.02 width, while the body renderers go through
					// RestOutLine2.
					RestOutLine(model.gameObject, m_orginOutLineColor);
				}
			}
		}
	}
	// 重置描边宽度 没有参数只有默认值
	private void RestOutLine(GameObject obj, Vector4 color)
	{
		// Includes inactive children; every material that has _OutlineWidth is set to 0.02.
		Renderer[] resList = obj.GetComponentsInChildren<Renderer>(true);
		for (int k = 0, kMax = resList.Length; k < kMax; k++)
		{
			Renderer r = resList[k];
			Material[] mats = r.materials;
			for (int l = 0, lMax = mats.Length; l < lMax; l++)
			{
				Material mat = mats[l];
				if (mat.HasProperty("_OutlineWidth"))
				{
					mat.SetFloat("_OutlineWidth", 0.02f);
				}
			}
		}
	}
	// 重置描边宽度 敌我得处理
	private void RestOutLine2(GameObject obj, Vector4 color)
	{
		Renderer[] resList = obj.GetComponentsInChildren<Renderer>(true);
		for (int k = 0, kMax = resList.Length; k < kMax; k++)
		{
			Renderer r = resList[k];
			Material[] mats = r.materials;
			for (int l = 0, lMax = mats.Length; l < lMax; l++)
			{
				Material mat = mats[l];
				if (mat.HasProperty("_OutlineWidth"))
				{
					// The width is -0.015 when the hero's model config ID equals heroCfg.Model,
					// otherwise 0.015.
					if (m_hero.heroModelCfg.ID == m_hero.heroCfg.Model)
					{
						mat.SetFloat("_OutlineWidth", -0.015f);
					}
					else
					{
						mat.SetFloat("_OutlineWidth", 0.015f);
					}
				}
			}
		}
	}
	private void UpdateOutLine(GameObject obj, Vector4 color)
	{
		// Each renderer of the model is passed in turn, so only materials that already hold the
		// colour are skipped.
		m_outLineColor = color;
		Renderer[] resList = obj.GetComponentsInChildren<Renderer>(true);
		for (int k = 0, kMax = resList.Length; k < kMax; k++)
		{
			Renderer r = resList[k];
			Material[] mats = r.materials;
			for (int l = 0, lMax = mats.Length; l < lMax; l++)
			{
				Material mat = mats[l];
				if (mat.HasProperty("_OutlineColor") && mat.GetVector("_OutlineColor") != m_outLineColor)
				{
					mat.SetVector("_OutlineColor", m_outLineColor);
				}
			}
		}
		// The wing renderer's hierarchy is recoloured on every call, whichever object was passed
		// in.
		resList = m_smrWing.GetComponentsInChildren<Renderer>(true);
		for (int k = 0, kMax = resList.Length; k < kMax; k++)
		{
			Renderer r = resList[k];
			Material[] mats = r.materials;
			for (int l = 0, lMax = mats.Length; l < lMax; l++)
			{
				Material mat = mats[l];
				if (mat.HasProperty("_OutlineColor") && mat.GetVector("_OutlineColor") != m_outLineColor)
				{
					mat.SetVector("_OutlineColor", m_outLineColor);
				}
			}
		}
	}
	#region 额外特效部分 翅膀

	protected override void UpdateHorizAngle()
	{
		// Turn tracking is skipped while the model is moving or jumping.
		if (m_lastIsMove || m_lastIsJump == true)
		{
			return;
		}
		// Yaw change since the last turn, wrapped into [-180, 180]. For example, going from 350°
		// to 10° gives -340, plus 360, which is 20.
		float addAngle = transform.eulerAngles.y - m_lastHorizAngle;
		if (addAngle > 180f)
		{
			addAngle -= 360f;
		}
		else if (addAngle < -180f)
		{
			addAngle += 360f;
		}
		// A turn of 90° or more plays a turn animation only on foot with the rocket skill idle. It
		// then moves the reference yaw to the current yaw and centres the blend at 0.5.
		if (addAngle >= 90f)
		{
			//播放右转
			if (m_hero != null && m_hero.modelUnit != null              
				&& m_hero.status != null && !m_hero.status.fly
				&& rocketSkill != null
				&& rocketSkill.action.status == EActionStatus.None)
			{
				aniCtrl.PlayAni(m_turnRightAni);
			}
			m_lastHorizAngle = transform.eulerAngles.y;
			aniCtrl.SetFloatValue("horizAngle", 0.5f);
		}
		else if (addAngle <= -90f)
		{
			//播放左转
			if (m_hero != null && m_hero.modelUnit != null
				&& m_hero.status != null && !m_hero.status.fly
				&& rocketSkill != null
				&& rocketSkill.action.status == EActionStatus.None)
			{
				aniCtrl.PlayAni(m_turnLeftAni);
			}
			m_lastHorizAngle = transform.eulerAngles.y;
			aniCtrl.SetFloatValue("horizAngle", 0.5f);
		}
		else
		{
			// Smaller turns map linearly onto the blend: -90° gives 1, 0° gives 0.5 and +90° gives
			// 0. The 20° example gives about 0.389.
			aniCtrl.SetFloatValue("horizAngle", 0.5f - addAngle / 90f * 0.5f);
		}
	}

	public override void Update()
	{
		base.Update();
		// For a benevolent local player, the wing outline of a friendly Pharah follows its HP
		// every frame.
		if (HeroMain.singleton != null 
			&& HeroMain.singleton.heroData.IsBenevolentPlayer 
			&& !hero.isEnemy)
		{
			UpdateHpBanding(m_smrWing);
		}
	}

	public void UpdateHpBanding(SkinnedMeshRenderer smr = null)
	{
		// With no renderer given, each non-null body renderer is processed in turn.
		if (smr == null)
		{
			for (int i = 0; i < m_smr.Count; i++)
			{
				if (m_smr[i] != null) UpdateHpBanding(m_smr[i]);
			}
			return;
		}
		// 非敌人 && 血条显示 && 友好型显示
		if (!hero.isEnemy && headHp != null && headHp.gameObject != null 
			&& headHp.gameObject.activeSelf
			&& m_showBandStyle == (int)eBandSty.HPEdge && smr != null)
		{
			// The HP ratio picks a colour: 0 uses entry 0, below 0.5 entry 1, below 1 entry 2, and
			// full HP entry 3. For example, 300 of 600 gives 0.5 and entry 2.
			float value = (float)hero.heroData.CurLife / (float)hero.heroData.MaxLife;
			Vector4 color;
			if (value == 0) color = m_outLineColorArr[0];
			else if (value < 0.5) color = m_outLineColorArr[1];
			else if (value < 1) color = m_outLineColorArr[2];
			else color = m_outLineColorArr[3];

			UpdateOutLine(smr.gameObject, color);

			if (hero.weaponMgr != null && hero.weaponMgr.curWeapon != null && hero.weaponMgr.curWeapon.modelUnitMgr != null)
			{
				// The weapon's outline follows the same HP colour.
				hero.weaponMgr.curWeapon.modelUnitMgr.OnHeroOutColorChange(color);
			} 
		}
		// 特殊处理武器
	   if (!m_bIsShowBanding && hero.weaponMgr != null && hero.weaponMgr.curWeapon != null && hero.weaponMgr.curWeapon.modelUnitMgr != null)
		{
			// With banding off, the weapon returns to the original outline colour, whether or not
			// the HP branch above ran.
			hero.weaponMgr.curWeapon.modelUnitMgr.OnHeroOutColorChange(m_orginOutLineColor);
		}
	}

	#endregion


}

/// <summary>
/// 英雄-法拉 其他玩家
/// </summary>
public class HeroOtherPharah : HeroOther
{
	public override void ShowModelUnitTV()
	{
		if (modelTV.IsNullOrEmpty())
        	return;

		// Other players show the third-person model as HeroModelUnitOtherPharah, which carries the
		// wing, glow and death handling.
		unitMgr.ShowModelUnit<HeroModelUnitOtherPharah>(modelTV);
	}
}
