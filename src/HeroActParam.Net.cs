/// <summary>
/// The reads of a battle message into the act, under the names the battle entry code uses.
/// </summary>
partial struct HeroActParam
{
    public void 졶(toc_fight_move actData) { ReadNet(actData); }

    public void 졶(toc_fight_fire actData) { ReadNet(actData); }

    public void 졶(toc_fight_switch_weapon actData) { ReadNet(actData); }

    public void 졶(toc_fight_reload actData) { ReadNet(actData); }

    public void 졶(toc_fight_weapon_motion actData) { ReadNet(actData); }

    public void 졶(toc_fight_add_motion actData) { ReadNet(actData); }

    public void 졶(toc_fight_del_motion actData) { ReadNet(actData); }

    public void 졶(toc_fight_cancel_skill actData) { ReadNet(actData); }

    public static UnityEngine.Vector3 졶(short[] posInt) { return ReadPos(posInt); }
}
