/*
 * While the skill is in its swing phase, shows a through-wall head marker on enemy-camp heroes
 * that use the TV model unit. It also listens for players joining the world so that newcomers get
 * marked. Back swing, a break or Release remove the join listener. ShowHeroHeadTag does nothing
 * unless the skill belongs to the local main hero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 查找伤害范围内的敌人的技能
/// </summary>
class SearchEnemySkill : SkillBase
{
    public override void Release()
    {
        base.Release();

        GameDispatcher.RemoveEventListener<GameRoleData>("ow_player_join", OnSearchEnemySkillJoinWorld);
    }

    protected override void OnBeginCast()
    {
        base.OnBeginCast();
    }

    protected override void OnBeginSwing()
    {
        base.OnBeginSwing();

        GameDispatcher.AddEventListener<GameRoleData>("ow_player_join", OnSearchEnemySkillJoinWorld);
        ShowHeroHeadTag(true);
    }

    protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();

        GameDispatcher.RemoveEventListener<GameRoleData>("ow_player_join", OnSearchEnemySkillJoinWorld);
        ShowHeroHeadTag(false);
    }

    protected override void OnBreaked()
    {
        base.OnBreaked();
        if (m_hero.isHeroMain)
        {
            GameDispatcher.RemoveEventListener<GameRoleData>("ow_player_join", OnSearchEnemySkillJoinWorld);
            ShowHeroHeadTag(false);
        }
    }

    void OnSearchEnemySkillJoinWorld(GameRoleData roleData)
    {
        // Re-marks every enemy in the hero list, not only the player who just joined.
        ShowHeroHeadTag(true);
    }

    void ShowHeroHeadTag(bool show)
    {
        if (HeroMain.singleton != m_hero)
        {
            return;
        }

        foreach (KeyValuePair<int, HeroBase> kvp in global::졶.젗.졒졆.졊())
        {
            HeroOther hero = kvp.Value as HeroOther;
            if (hero != null && hero.modelUnitType == EModelUnitType.TV && hero.modelUnitTV != null)
            {
                // Only enemy-camp heroes are touched, both when showing and when hiding.
                if (hero.heroData.camp == BattleDataCenter.singleton.enemyCamp)
                {
                    hero.modelUnitTV.ShowHeadCrossWallEnemyUI(show);
                }
            }
        }
    }
}
