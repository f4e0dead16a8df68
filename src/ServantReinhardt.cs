/*
 * Specializes the servant as this hero's barrier, keeping a custom state number and linking itself
 * to the master's BarrierFiledSkill. Init, server updates and a new master each end in
 * UpdateBarrierState, which binds the skill to this servant and refreshes its field. When the
 * barrier breaks, Behit plays the shield-break effect on the master's model.
 */
using UnityEngine;

public class ServantReinhardt : Servant
{
	private int m_barrierState;

	public int barrierState
	{
		get { return m_barrierState; }
		set { m_barrierState = value; }
	}

	private BarrierFiledSkill m_skBarrierFiled;

	private BarrierFiledSkill skBarrierFiled
	{
		get { return m_skBarrierFiled ?? (m_skBarrierFiled = m_heroMaster.skillMgr.GetSkill<BarrierFiledSkill>()); }
	}

	public override void Init(ServantInitParam param)
	{
		base.Init(param);

		// base.Init already ran AttachMaster, which applied actorBase.custom_state; the
		// protoServant value is applied again here, but only when a master was found.
		if (m_heroMaster == null)
		{
			return;
		}

		SetCustomState(param.protoServant.custom_state);
	}

	public override void AttachMaster (HeroBase hero)
	{
		base.AttachMaster (hero);

		// The cached skill is dropped so the lookup reads the new master's skill manager.
		m_skBarrierFiled = null;
		if (skBarrierFiled != null)
		{
			skBarrierFiled.SetServant(this);
			SetCustomState(m_servantData.actorBase.custom_state);
		}
	}

	public override void OnMasterDead()
	{
		barrierState = 0;
	}

	//继承父类该方法
	public override void SetCustomState(int state)
	{
		barrierState = state;	
		UpdateBarrierState();
	}

	public void UpdateBarrierState()
	{
		if (m_heroMaster == null)
			return;
		
		if (skBarrierFiled != null)
		{
			if (skBarrierFiled.servant != this)
			{
				skBarrierFiled.SetServant(this);
			}
			skBarrierFiled.UpdateFiled();
		}
		else
		{
			Logger.Error("ServantReinhardt UpdateBarrierState Error: BarrierFiledSkill not found!");
		}
	}

	public override void Release(bool cache)
	{
		base.Release(cache);
		m_skBarrierFiled = null;
	}

	public override void Proto_Behit(HeroBeHitParam param)
	{
		base.Proto_Behit(param);
	}

	internal override void OnServantInfo(p_special_actor_toc shift)
	{
		base.OnServantInfo(shift);
		SetCustomState(shift.custom_state);
	}

	internal override void Behit(ServantDieParam param)
	{
		base.Behit(param);

		if (m_heroMaster != null && m_heroMaster.modelUnit != null)
		{
			// For the main hero's servant the break also casts BarrierFiledSkill with a null
			// argument.
			if(m_isHeroMainServant)
			{
				(m_heroMaster.modelUnit as HeroModelUnitMainReinhardt).ShowBreakShield();
				var skill = m_heroMaster.skillMgr.GetSkill<BarrierFiledSkill>();
				if (skill != null)
				{
					skill.CastSkill(null);
				}
			}
			else
			{
				(m_heroMaster.modelUnit as HeroModelUnitOtherReinhardt).ShowBreakShield();
			}	
		}
	}

	public override void DealHook(HeroBase hero)
	{
		if(m_heroMaster != null && m_heroMaster.modelUnit != null)
		{
			m_heroMaster.DealHook(hero);
		}
	}

	protected override void ChangeLife()
	{
		// Reads lifeInfo entries 0 to 4, so at least five layers must be present.
		GameDispatcher.Dispatch("reinhardt_servant_life_change", servantData.MaxLife, (int)servantData.lifeInfo[0].life, (int)servantData.lifeInfo[1].life, (int)servantData.lifeInfo[2].life, (int)servantData.lifeInfo[3].life, (int)servantData.lifeInfo[4].life);
	}
}
