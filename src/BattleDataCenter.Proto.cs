/// <summary>
/// The battle messages as the battle entry code (WorldManager) hands them to the data center.
/// </summary>
public partial class BattleDataCenter
{
    internal void 졶(toc_fight_enter proto) { Toc_fight_enter(proto); }

    internal void 졶(toc_fight_game_info proto) { Toc_fight_game_info(proto); }

    internal void 졶(toc_fight_change_hero proto) { Toc_fight_change_hero(proto); }

    /// <summary>A hero joining the battle.</summary>
    internal void 졶(p_fight_role hero) { Toc_fight_new_hero(hero); }
}
