/*
 * Sword unit that completes the SwordSkill on each strike, and on a received hit that arrives
 * while the skill is swinging. For the local hero, a strike turns the model toward the
 * assist-selected enemy. The hit filter narrows the hits to one target before passing them to
 * base.졶.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

class WeaponUnitSword : WeaponUnitFight
{
    SwordSkill _sword;
    /// <summary>
    /// Looked up from the skill manager on first use and cached after that.
    /// </summary>
    SwordSkill sword
    {
        get
        {
            if (_sword == null)
            {
                _sword = m_hero.skillMgr.GetSkill<SwordSkill>();
            }
            return _sword;
        }
        set
        {
            _sword = value;
        }
    }

    protected override void Fire()
    {

        base.Fire();
		sword.CompleteSkill();
		if (m_hero.isHeroMain)
        {
            HeroBase enemy = (m_hero as HeroMainGenji).AssistSelectEnemy;

            if (enemy != null)
            {
                // Keeps the model's own height, so the 0.1 s turn stays horizontal.
                Vector3 lookAtPos = enemy.modelUnit.transform.position;
                lookAtPos.y = m_hero.modelUnit.position.y;
                m_hero.modelUnit.transform.DOLookAt(lookAtPos, 0.1f);
            }
        }
    }

    internal override void NoticeHit(toc_fight_atk msg)
    {
        base.NoticeHit(msg);
        if (sword.action.status == EActionStatus.Swinging)
        {
            sword.CompleteSkill();
        }
    }

    protected override void 졶(Dictionary<int, RaycastHit> hits)
    {
		HeroBase enemy = null;
        if (m_hero.isHeroMain) { enemy = (m_hero as HeroMainGenji).AssistSelectEnemy; }
        if (enemy != null)
        {
            //选择钉住的Hit留下
            int code = enemy.modelUnit.gameObject.GetHashCode();
            if (hits.ContainsKey(code))
            {
                RaycastHit tmpHit = hits[code];
                hits.Clear();
                hits.Add(code, tmpHit);
            }
        }
        else
        {
            //选择远程追踪目标
            int assist_code = 0;
            // With no selected enemy, which is always the case for non-local heroes, only the last
            // hit whose root object maps to a hero is kept. If none maps to a hero, all hits pass
            // through.
            foreach(var hit in hits)
            {
                GameObject root = null;
                Transform theTransform = hit.Value.collider.transform.root;
                if (theTransform != null) { root = theTransform.gameObject; }
                else { root = hit.Value.collider.gameObject; }
                HeroBase hero = global::졶.WorldManager.singleton.GetHeroByHash(root.GetHashCode());
                if (hero != null) { assist_code = hit.Key; }
            }
            if (assist_code != 0)
            {
                RaycastHit tmpHit = hits[assist_code];
                hits.Clear();
                hits.Add(assist_code, tmpHit);
            }
        }
        base.졶(hits);
    }

	/// <summary>
	/// Checks only cooldown and then ammo.
	/// </summary>
	public override EWeaponCheck CanFireWeapon()
	{
		if (OnCoolDown())
		{
			return EWeaponCheck.NeedCD;
		}
		if (OutOfAmmo())
		{
			return EWeaponCheck.NoAmmo;
		}
		return EWeaponCheck.CanFire;
	}
}
