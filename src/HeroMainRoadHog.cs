/// <summary>
/// Main-player version of this hero. It keeps two weapon cooldown objects and switches the
/// aim-assist height between the hook and power-grid skills. Init creates the cooldowns and casts
/// the skill manager to SRoadHogSkillManager, and Update reads that manager every frame. Whether
/// the right mouse button is held chooses the forward cooldown time (8 or 5) and which skill's
/// assist height applies.
/// </summary>
public class HeroMainRoadHog : HeroMain
{
	private SRoadHogSkillManager skillMgrRoadHog;
	private WeaponCDlet forwardWeaponCDlet;
	private WeaponCDlet rightBtnWeaponCDlet;

    public override void Init(HeroInitParam param)
    {
        base.Init(param);

        forwardWeaponCDlet = new ForwardWeaponCDlet() { time = 5f };

        rightBtnWeaponCDlet = new RightBtnWeaponCDlet(){time = 30};

        skillMgrRoadHog = skillMgr as SRoadHogSkillManager;
    }

    public override void ShowModelUnitFV()
    {
        if (modelFV.IsNullOrEmpty())
		{
			return;
		}
        unitMgr.ShowModelUnit<HeroModelUnitMainRoadHog>(modelFV);
    }

	public override void Update()
	{
		base.Update();
		// The forward cooldown runs only while the button is held or the power-grid skill can be
		// cast. HookSkill.MPUseBullet clears the button flag after a shot, which switches this
		// back to 5 seconds.
		forwardWeaponCDlet.isEnable = skillMgrRoadHog.RightMouseBtnDowned || skillMgr.GetSkill<PowerGridSkill>().CheckSkill() == ESkillCheck.CanCast;
		if (forwardWeaponCDlet.isEnable)
		{
			(forwardWeaponCDlet as ForwardWeaponCDlet).UpdateSpecialSkillCd(skillMgrRoadHog.RightMouseBtnDowned);
		}
		if (skillMgrRoadHog.RightMouseBtnDowned)
		{
			forwardWeaponCDlet.time = 8f;
			assistSelectEnemyHeight = skillMgr.GetSkill<HookSkill>().m_assistSelectTargetHeight;
		}
		else
		{
			forwardWeaponCDlet.time = 5f;
			assistSelectEnemyHeight = skillMgr.GetSkill<PowerGridSkill>().m_assistSelectTargetHeight;
		}
	}

	public override HeroBase AssistSelectFriend
	{
		get
		{
			// Friend assist selection is offered only while skill 10124 reports CanCast; otherwise
			// no friend is returned.
			if (skillMgr.GetSkill(10124).CheckSkill() != ESkillCheck.CanCast)
			{
				return null;
			}
			return base.AssistSelectFriend;
		}
	}
}
