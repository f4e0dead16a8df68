/*
 * Highlights enemy third-person heroes for the local player while the skill is active. The swing
 * turns banding on and starts listening for players joining; back swing or a break turns it off
 * and stops listening. Release also removes the listener. A player joining during the active phase
 * re-runs the highlight, so new enemies get it too.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 雾牙发动主动技，其他玩家中中需要高亮
/// </summary>
class IRSearchEnemySkill_Hanzocs : SkillBase
{
    Shader transSh;

    public override void Release()
	{
        base.Release();
        if (m_hero.isHeroMain)
        {
			GameDispatcher.RemoveEventListener<GameRoleData>("ow_player_join", Ow_PlayerJoin);
        }
	}


	public override void PreLoadActionRes()
	{
        base.PreLoadActionRes();
	}

	protected override void OnBeginCast()
	{
		base.OnBeginCast();
	}

	protected override void OnBeginSwing()
	{
		base.OnBeginSwing();

        if (m_hero.isHeroMain)
        {
			GameDispatcher.AddEventListener<GameRoleData>("ow_player_join", Ow_PlayerJoin);
            SetEnemyVisbile(true);
        }
    }

	protected override void OnBeginBackSwing()
    {
        base.OnBeginBackSwing();

        if (m_hero.isHeroMain)
        {
            GameDispatcher.RemoveEventListener<GameRoleData>("ow_player_join", Ow_PlayerJoin);
            SetEnemyVisbile(false);
        }
    }

	protected override void OnBreaked()
	{
		base.OnBreaked();

        if (m_hero.isHeroMain)
        {
			GameDispatcher.RemoveEventListener<GameRoleData>("ow_player_join", Ow_PlayerJoin);
            SetEnemyVisbile(false);
        }
    }

	private void Ow_PlayerJoin(GameRoleData roledata)
	{
        SetEnemyVisbile(true);
	}

	/// <summary>
	/// Acts only when m_hero is the HeroMain singleton. Toggles camera occlusion culling and sets
	/// banding on each loaded third-person enemy hero's model and current weapon, at level 1 when
	/// on and 0 when off.
	/// </summary>
	void SetEnemyVisbile(bool isVisbile)
	{
        if(HeroMain.singleton != m_hero)
		{
			return;
		}
        CameraManager.singleton.SetOcclusionCulling(isVisbile);
		foreach (KeyValuePair<int, HeroBase> kp in global::졶.WorldManager.singleton.GetHeroDict())
		{
			HeroOther ho = kp.Value as HeroOther;
            if (ho != null && ho.modelUnitType == EModelUnitType.TV && ho.isModelLoaded && ho.heroData.camp == BattleDataCenter.singleton.enemyCamp)
            {
                ho.modelUnitTV.ShowBanding(isVisbile, isVisbile ? 1 : 0);
                ho.weaponMgr.curWeapon.modelUnitMgr.ShowBanding(isVisbile, isVisbile ? 1 : 0);
            }
		}
    }
}
