/*
 * A gun weapon that records whether its own hero is using the ultimate, from the global
 * "skill_pharah_ultimateskill" event. The listener is added in AddEvent and removed in
 * RemoveEvent, Reset clears the flag, and UsingUltimateSkill exposes it; GetFireRay simply defers
 * to the base class.
 */
using UnityEngine;

public class SWeaponPharah : SWeaponGun
{
    bool isUsingUltSkill;
    public SWeaponPharah()
    {

    }

    protected override void AddEvent()
    {
        base.AddEvent();
        GameDispatcher.AddEventListener<bool, HeroBase>("skill_pharah_ultimateskill", Ui_ultimateskill);
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
        GameDispatcher.RemoveEventListener<bool, HeroBase>("skill_pharah_ultimateskill", Ui_ultimateskill);
    }

    public override void Reset()
    {
        base.Reset();
        isUsingUltSkill = false;
    }

    private void Ui_ultimateskill(bool isUsing, HeroBase hero)
    {
        // The event is broadcast for every hero, so events for other heroes are ignored.
        if (this.hero != hero)
            return;

        isUsingUltSkill = isUsing;
        Logger.Log(string.Format("<color=#2EC827>【菲亚大招】激光调试m_usingUltimateSkill = , {0}</color>", isUsingUltSkill));
    }

    public override Ray GetFireRay(WeaponUnit unit)
    {
        return base.GetFireRay(unit);
    }
    public bool UsingUltimateSkill
    {
        get
        {
            return isUsingUltSkill;
        }
    }

}
