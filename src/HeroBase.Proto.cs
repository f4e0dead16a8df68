/// <summary>
/// The battle messages as the battle entry code (WorldManager) hands them to a hero: each goes
/// to the matching Proto_ handler.
/// </summary>
public partial class HeroBase
{
    /// <summary>
    /// These overloads differ only by parameter type, so each message type can have just one of
    /// them.
    /// </summary>
    internal void 졶(HeroActParam param) { Handle_Actor_Heart(param); }

    internal void 졶(toc_fight_fire proto) { Proto_Fire(proto); }

    internal void 졶(toc_fight_atk proto) { Proto_Attack(proto); }

    internal void 졶(toc_fight_multi_atk proto) { Proto_MultiAttack(proto); }

    internal void 졶(toc_fight_reload proto) { Proto_Reload(proto); }

    /// <summary>
    /// This is the only virtual one, so a subclass can change how a weapon switch is handled.
    /// </summary>
    internal virtual void 졶(toc_fight_switch_weapon proto) { Proto_SwitchWeapon(proto); }

    /// <summary>
    /// Life info arrives as an array for the whole hero, not as a single message.
    /// </summary>
    internal void 졶(p_life_info[] lifeInfo) { Proto_BuffLiftFactorChange(lifeInfo); }

    internal void 졶(toc_fight_weapon_motion proto) { Proto_WeaponMotion(proto); }

    internal void 졶(toc_fight_add_motion proto) { Proto_AddMotion(proto); }

    internal void 졶(toc_fight_del_motion proto) { Proto_DelMotion(proto); }

    internal void 졶(toc_fight_clear_motion proto) { Proto_ClearMotion(proto); }

    internal void 졶(toc_fight_cancel_skill proto) { Proto_CancelSkill(proto); }

    internal void 졶(toc_fight_use_skill proto) { Proto_UseSkill(proto); }

    internal void 졶(toc_fight_chant_skill proto) { Proto_ChantSkill(proto); }

    internal void 졶(toc_fight_use_skill_fail proto) { Proto_UseSkillFail(proto); }
}
