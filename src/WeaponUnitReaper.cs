/*
 * Releasing this gun weapon unit also completes the hero's shadow avatar and convey skills, when
 * present, after the base release.
 */
using UnityEngine;

public class WeaponUnitReaper : WeaponUnitGun
{
    public override void Release()
    {
        base.Release();
        ShadowAvatarSkill shadow = GetHero().skillMgr.GetSkill<ShadowAvatarSkill>();
        if (shadow != null)
            shadow.CompleteSkill();
        ConveySkill convey = GetHero().skillMgr.GetSkill<ConveySkill>();
        if (convey != null)
            convey.CompleteSkill();
    }
}
