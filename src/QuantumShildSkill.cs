using UnityEngine;

public class QuantumShildSkill : SkillBase
{
    private HeroMainRoadHog m_heroRoadHog;


    private int m_LineID = 301;

    protected ConfigMotionLineLine m_cml;

    public override void Init(int skillID, HeroBase hero, TDSSKillInfo info)
    {
        base.Init(skillID, hero, info);

        // This is null when the hero is not a HeroMainRoadHog. CastSkill reads it without a check,
        // so local casting needs that hero type.
        m_heroRoadHog = hero as HeroMainRoadHog;

        m_cml = SGlobalConfig.motionLine.GetLine(m_LineID);
    }

    public override void CastSkill(int[] target = null, CDict param = null)
    {
        if (m_heroRoadHog.AssistSelectFriend != null)
        {
            // A selected friend replaces whatever target was passed in.
            target = new int[] { m_heroRoadHog.AssistSelectFriend.id };
            base.CastSkill(target, param);
        }
        else
        {
            base.CastSkill(target, param);
        }
    }
    public override void MPUseSkill(float[] pos, int[] target_ids)
    {
        base.MPUseSkill(pos, target_ids);
        // The line goes to the currently selected friend, not to target_ids[0], and is skipped if
        // that friend has no model.
        if (m_heroRoadHog != null && target_ids.Length > 0)
        {
            if (m_heroRoadHog.AssistSelectFriend != null)
                if (m_heroRoadHog.AssistSelectFriend.modelUnit != null)
                    PlayFireLine(m_heroRoadHog.AssistSelectFriend.modelUnit.centerPos, EUnitViewMode.FV);
        }
    }


    public override void OPUseSkill(float[] pos, int[] target_ids)
    {
        base.OPUseSkill(pos, target_ids);
        if (target_ids.Length > 0)
        {
            // The target hero is looked up by id and the line is drawn in third-person space.
            PlayFireLine(global::졶.WorldManager.singleton.GetHero(target_ids[0]).modelUnit.centerPos, EUnitViewMode.TV);
        }
    }

    internal override void OnFightMultiAtk(toc_fight_multi_atk a)
    {
        base.OnFightMultiAtk(a);
    }
    internal override void OnFightAtk(toc_fight_atk a)
    {
        base.OnFightAtk(a);
    }
    public void OPUseBullet(Vector3 startPos, Vector3 dir)
    {
        if (m_heroRoadHog != null && m_heroRoadHog.AssistSelectFriend != null && m_heroRoadHog.AssistSelectFriend.modelUnit != null)
            PlayFireLine(m_heroRoadHog.AssistSelectFriend.modelUnit.centerPos, EUnitViewMode.TV);
    }

    protected virtual void PlayFireLine(Vector3 hitPos, EUnitViewMode viewMode)
    {
        Vector3 weaponCenter = GetMissleFirePos(viewMode);
        Vector3 dir = (hitPos - weaponCenter);

        string lineEffect;
        if (viewMode == EUnitViewMode.FV)
        {
            lineEffect = "maikelei_pugong_danxian";
        }
        else
        {
            lineEffect = "maikelei_pugong_danxian";
            // Remote lines get jitter of ±0.3 on each axis. For example, (0,0,10) might become
            // (0.2,-0.1,10.3).
            dir += new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
        }
        MotionLineInitParam p = new MotionLineInitParam
        {
            startPos = weaponCenter,
            distance = dir.magnitude,
            flyDir = dir,
            noPhysics = true,
            cfg = m_cml,
            hero = m_hero,
        };

        // A delayed show only happens in first-person view with a positive FVDaleyTime. A positive
        // focusMode is passed in place of that configured delay.
        if (viewMode == EUnitViewMode.FV && m_cml.FVDaleyTime > 0)
        {
            string name = SEffectManager.GetEffectName(lineEffect, m_hero.isEnemy);
            var ef = SEffectManager.singleton.GetEffect<SEffectMove>(name);
            ef.Init(null, weaponCenter, dir, Space.World, 0);
            if (FuncManager.singleton.focusMode > 0)
                ef.PlayWithDaleyShow(p, FuncManager.singleton.focusMode);
            else
                ef.PlayWithDaleyShow(p, m_cml.FVDaleyTime);
        }
        else
        {
            string name = SEffectManager.GetEffectName(lineEffect, m_hero.isEnemy);
            var ef = SEffectManager.singleton.GetEffect<SEffectMove>(name);
            ef.Init(null, weaponCenter, dir, Space.World, 0);
            ef.Play(p);
        }
    }


    protected Vector3 GetMissleFirePos(EUnitViewMode viewModel)
    {
        Vector3 pos;
        string slot = "Slot_Fire";
        // If the weapon model has no "Slot_Fire" slot, the hero's centre is used.
        if (!m_hero.weaponMgr.curWeapon.modelUnitMgr.GetSlotPosition(slot, out pos, m_hero.modelUnit))
        {
            pos = m_hero.centerPos;
        }

        if (viewModel == EUnitViewMode.FV)
        {
            Vector3 mfp = m_hero.fvCamera.WorldToScreenPoint(pos);
            pos = CameraManager.singleton.ScreenToWorldPoint(mfp);
        }
        return pos;
    }

}
