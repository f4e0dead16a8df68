/*
 * Base type for a hero's servant: a unit owned by a master hero, with its own data, buffs and
 * layered life. Init builds the data and managers, then attaches to the master, which registers
 * the servant with it. Update advances each life layer's maximum and the first layer's life by
 * their recover speeds and adds the changes to the total life values; ChangeLife notifies
 * listeners only for the main hero's servant and does nothing in this class.
 */
using UnityEngine;

public partial class Servant : HeroBase
{
	protected ServantData m_servantData;
	private ConfigHeroLine m_servantCfg;
	private bool m_needRefreshed;
	protected HeroBase m_heroMaster;
	protected bool m_isHeroMainServant = false;

	public ServantData servantData
	{
		get { return m_servantData; }
	}

	public override int id
	{
		get { return servantData.id; }
	}

	public override bool canBeAttacked 
	{
		get { return true; }
	}

	public virtual void Init(ServantInitParam param)
	{
		AddEvent();

		m_servantData = new ServantData();
		m_servantData.Init(param.protoServant);

		m_im = new InterfaceManager();
		m_unitMgr = new HeroModelUnitManager(this);

		m_kBM = new SBuffManager(this);

		m_servantCfg = param.servantCfg;
		// Attachment comes last so the master's AddServant callback finds the servant data already
		// loaded.
		AttachMaster();
	}

	public void AttachMaster()
	{
		var master = global::졶.WorldManager.singleton.GetHero(m_servantData.actorBase.owner);
		AttachMaster(master);
	}

	public virtual void AttachMaster(HeroBase hero)
	{
		// The master is stored before AddServant so callbacks from the master can read it.
		m_heroMaster = hero;
		if (m_heroMaster != null)
		{
			m_heroMaster.AddServant(this);
			m_isHeroMainServant = m_heroMaster is HeroMain;
		}
		else
		{
            Logger.Error("Servant id:" + m_servantData.actorBase.id + "    owner:" + m_servantData.actorBase.owner + "   is null");
		}
	}

	public override void Update()
	{
		m_im.Update();

		if (m_servantData.lifeInfo != null)
		{
			float CurAddLife = 0f;
			float maxAddLife = 0f;
			// Speeds are scaled by frame time and divided by 1000, e.g. a speed of 2000 over a 0.5
			// s frame gives 1.
			float nTotalAddLifeSpeed = m_servantData.TotalAddLifeSpeed * Time.deltaTime / 1000f;
			//更新当前血量最大值
			for(int i = 0 ; i < m_servantData.lifeInfo.Count ; i++)
			{
				float nAddLifeSpeed = m_servantData.lifeInfo[i].recover_max_speed * Time.deltaTime / 1000f;
				if (nAddLifeSpeed >= 0f)
				{
					m_servantData.lifeInfo[i].life_max += nAddLifeSpeed;
					maxAddLife += nAddLifeSpeed;
				}
				else
				{
					// A negative speed lowers life_max only down to 0 and the rest is dropped,
					// e.g. life_max 3 with a change of -5 ends at 0 and lowers maxAddLife by 3.
					if (m_servantData.lifeInfo[i].life_max + nAddLifeSpeed >= 0f)
					{
						m_servantData.lifeInfo[i].life_max += nAddLifeSpeed;
						maxAddLife += nAddLifeSpeed;
					}
					else
					{
						maxAddLife -= m_servantData.lifeInfo[i].life_max;
						m_servantData.lifeInfo[i].life_max = 0f;
					}
				}
			}
			//更新当前血量
			if (nTotalAddLifeSpeed >= 0f) 
			{
				//加血
				if(m_servantData.lifeInfo[0].life + nTotalAddLifeSpeed <= m_servantData.lifeInfo[0].life_max)
				{
					// Only the first layer's life changes, capped at its life_max; e.g. life 98,
					// max 100 and a gain of 5 give life 100 and CurAddLife 2.
					m_servantData.lifeInfo[0].life += nTotalAddLifeSpeed;
					CurAddLife += nTotalAddLifeSpeed;
                }
				else
				{
					CurAddLife = m_servantData.lifeInfo[0].life_max - m_servantData.lifeInfo[0].life;
					m_servantData.lifeInfo[0].life = m_servantData.lifeInfo[0].life_max;
				}
            }
			else
			{
				//掉血
				if(m_servantData.lifeInfo[0].life + nTotalAddLifeSpeed >= 0f)
				{
					if(m_servantData.lifeInfo[0].life + nTotalAddLifeSpeed <= m_servantData.lifeInfo[0].life_max)
					{
						m_servantData.lifeInfo[0].life += nTotalAddLifeSpeed;
						CurAddLife += nTotalAddLifeSpeed;
                    }
					else
					{
						m_servantData.lifeInfo[0].life = m_servantData.lifeInfo[0].life_max;
					}
                }
				else
				{
					CurAddLife -= m_servantData.lifeInfo[0].life;
					m_servantData.lifeInfo[0].life = 0f;
				}
			}

			// The totals shift by the same deltas applied to the layers.
			if (CurAddLife != 0f)
			{
				m_servantData.curLife += CurAddLife;
			}
			if(maxAddLife != 0f)
			{
				m_servantData.maxLife += maxAddLife;
			}

			if (CurAddLife != 0f || maxAddLife != 0f)
			{
				if (isHeroMainServant)
				{
					ChangeLife();
				}
			}
		}
	}

	protected virtual void ChangeLife()
	{
		
	}
	
	public virtual void OnMasterDead()
	{


	}

	public override void Release(bool cache)
	{
		base.Release(cache);
		m_heroMaster = null;
	}

	internal virtual void OnServantInfo(p_special_actor_toc shift)
	{
		m_servantData.Init(shift);
	}

	public override void Proto_Behit(HeroBeHitParam param)
	{
		// Damage is the drop from CurLife to hitInfo.life, e.g. 500 to 420 gives 80.
		float Damage = servantData.CurLife - param.hitInfo.life;
		servantData.Damage(Damage);
		
		if (Damage > 0f)
		{
			if (isHeroMainServant)
			{
				ChangeLife();
				GameDispatcher.Dispatch("servant_be_hit", param.attacker.id, (int)Damage);
			}
			else if(m_heroMaster is HeroOther)
			{
                var hero = m_heroMaster as HeroOther;
				var modelUnit = hero.modelUnit;
				if (modelUnit != null)
				{
					modelUnit.SetHeadInfoLastHit();
				}
			}
		}

		// When the main hero is the attacker, the damage, truncated to int, is added to its harm
		// record for this actor, which is created on the first hit.
		if (param.attacker.isHeroMain)
		{
			var harm = param.attacker.heroData.needCreatInfo(param.hitInfo.actorId);
			if (harm == null)
			{
				harm = new HarmInfo();
				param.attacker.heroData.m_BeAttckHarmList.Add(harm);
			}
			harm.beActorId = param.hitInfo.actorId;
			harm.harm += (int)Damage;
			harm.nearestHarm += (int)Damage;
			harm.beActorName = "";
			harm.pid = 0;
		}
	}

	internal virtual void Behit(ServantDieParam param)
	{

	}

	internal override void Proto_BuffLiftFactorChange(p_life_info[] infos)
	{
		servantData.SetLifeInfo(infos);
		if (isHeroMainServant)
		{
			ChangeLife();
		}
	}

	public virtual void SetCustomState(int state)
	{
	}

	public override UnityEngine.Vector3 position{
		get{
			// The servant has no model to read a position from, so this reports the one the server
			// last sent.
			return servantData.pos;
		}

		protected set{
			base.position = value;
		}
	}

	public HeroBase heroMaster
	{
		get { return m_heroMaster; }
	}

	public bool isHeroMainServant
	{
		get { return m_isHeroMainServant; }
	}

	public override bool isServant
	{
		get { return true; }
	}

	public override void Proto_Revive(HeroReviveParam param)
	{
	}
}
