using UnityEngine;
using System;

//Chaita震荡之球
public class ShakeTheGroundSkill : SkillBase
{
    private int kBULLET_BASE_ID = 807;
    private ConfigBulletLine m_bulletConfigLine;
    private SBulletManager m_bulletManager;
    private int m_jumpingIndex;
    private bool m_afterTime;
    private float m_startDownTime;
    private bool m_jumpGround;
    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);
        m_bulletConfigLine = SGlobalConfig.bullet.GetLine(kBULLET_BASE_ID + 2);
        m_bulletManager = new SBulletManager();
        m_bulletManager.Init(m_hero);
    }

    public override void PrepareCastSkill()
    {
        base.PrepareCastSkill();
    }

    public override void CancelPrepareCastSkill()
    {
        base.CancelPrepareCastSkill();
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        // While the barrier is open this cast does not start. A callback that re-enters CastSkill
        // goes to CastSkillForce, and BreakCast(1f) is called.
        BarrierFiledSkill barrier = m_heroMain.skillMgr.GetSkill<BarrierFiledSkill>();
        if (barrier != null && barrier.isBarrierFiledOpen)
        {
            Action callback = () => { CastSkill(target, param); };
            barrier.CastSkillForce(callback);
            barrier.BreakCast(1f);
            return;
        }
        base.CastSkill(target, param);
        // Resets the frame counter that OnGround compares against 5.
        m_jumpingIndex = 0;
        action.status = EActionStatus.Casting;
    }

    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        // Clears the landing state so each cast starts fresh.
        m_jumpGround = false;
        m_afterTime = false;
        m_startDownTime = 0;
        ActiveDisableMove(true);
        heroModelUnitMain.aniCtrl.PlayAni("shakeTheGround", true);
    }
    public override void PreLoadActionRes()
    {
        base.PreLoadActionRes();
    }
    public override void Update()
    {
        base.Update();
        if (!m_hero.isHeroMain)
        {
            return;
        }

        // Works only while Swinging. MPUseBullet sets BackSwinging, which ends this loop so the
        // slam fires once.
        if (action.status == EActionStatus.Swinging)
        {
            if (m_afterTime)
            {
                // The wait timer runs only after a short landing has set m_afterTime.
                m_startDownTime = m_startDownTime + Time.deltaTime;
            }
            if (heroModelUnitMain.isGround && !m_jumpGround)
            {
                OnGround();
            }
            else {
                // If the hero is grounded on the first frame, the counter is 0, so the half-second
                // wait applies. After six airborne frames the counter is 6 and the hero slams at
                // once.
                m_jumpingIndex++;
            }
            if (m_jumpGround && m_startDownTime >= 0.5f)
            {
                m_afterTime = false;
                MPUseBullet();
            }
        }
    }

    protected void OnGround()
    {
        m_jumpGround = true;
        // More than five frames plays ultimate2 and slams immediately. Otherwise the 0.5 s timer
        // starts.
        if (m_jumpingIndex > 5)
        {
            heroModelUnitMain.aniCtrl.PlayAni("ultimate2", -1, 0);
            MPUseBullet();
            return;
        }
        m_startDownTime = 0;
        m_afterTime = true;
        heroModelUnitMain.aniCtrl.PlayAni("shakeTheGround", false);
    }
    protected void MPUseBullet()
    {
        if (released || m_hero.released || !m_hero.heroData.alive)
        {
            return;
        }
        action.status = EActionStatus.BackSwinging;

        Vector3 pos = m_hero.position;
        RaycastHit rayHit;
        // Casts 5 units along the facing direction on the default layer. Either the hit point or
        // the point 5 units ahead is snapped to the ground.
        if (Physics.Raycast(pos, m_hero.modelUnit.face, out rayHit, 5, 1 << SGameSetting.LAYER_VALUE_DEFAULT))
        {
            Debug.Log("---------------------------------------------hit");
            pos = global::졶.SceneManager.GetGround(rayHit.point);
        }
        else
        {
            pos = global::졶.SceneManager.GetGround(m_hero.position + m_hero.modelUnit.face * 5);
        }
        int index = SBulletBase.GetMissleIndex();
        Vector3 misslePos = pos;

        //send msg
        if (m_hero.isHeroMain)
        {
            p_multi_atk_info[] list = new p_multi_atk_info[1] {
        new p_multi_atk_info(){fromPos =misslePos,fireDir = Vector3.zero}
        };
            tos_fight_multi_atk msg = new tos_fight_multi_atk
            {
                skill_id = Skillid,
                list = list
            };

            NetClient.Send(msg);
        }

        SBulletBase b = m_bulletManager.GetBullet(m_bulletConfigLine);
        b.SkillExplode(misslePos, m_hero.modelUnit.face);
        m_hero.PlaySoundFx("hero/pharah_pugong_shouji", m_hero.heroData.alive, -1, 0, false);
    }

    protected void OPUseBullet(Vector3 curPos)
    {
        int index = SBulletBase.GetMissleIndex();
        Vector3 missilePos = curPos;
        SBulletBase b = m_bulletManager.GetBullet(m_bulletConfigLine);
        b.SkillExplode(missilePos, m_hero.modelUnit.face);
    }

    internal override void OnFightMultiAtk(toc_fight_multi_atk msg)
    {
        // Only the first entry is used, and an empty list does nothing.
        if (msg.list.Length > 0)
        {
            OPUseBullet(msg.list[0].fromPos);
        }
    }

    protected override void OnEnded()
    {
        base.OnEnded();
        if (m_hero.isHeroMain)
        {
            ActiveDisableMove(false);
        }
    }

    /// <summary>
    /// true adds all five locks and false removes the same five.
    /// </summary>
    private void ActiveDisableMove(bool b)
    {
        if (b)
        {
            m_heroMain.AddForbidMove();
            m_heroMain.AddForbidJump();
            m_heroMain.AddForbidFire();
            m_heroMain.AddForbidSkill();
            m_heroMain.AddForbidLookLeftRight();
        }
        else
        {
            m_heroMain.DelForbidMove();
            m_heroMain.DelForbidJump();
            m_heroMain.DelForbidFire();
            m_heroMain.DelForbidSkill();
            m_heroMain.DelForbidLookLeftRight();
        }
    }

    public override void Release()
    {
        base.Release();
        m_bulletManager.Release();
    }
}
