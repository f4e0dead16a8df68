/*
 * Third-person model for the shield-carrying hero. When the model loads, it finds or creates the
 * shield slot and hides its friend and enemy effect children, keeping the friend ones ordered by
 * name. It then reapplies the shield visibility and level stored before the model existed. Turn,
 * jump and landing animations use a variant ending in "2" while the shield is shown, and the break
 * effect is placed at the first friend effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroModelTvReinhardt : HeroModelTv
{
    protected GameObject m_goShield;
    protected bool m_isShowShield = false;
    protected GameObject[] m_goShieldFriendEffects;
    protected override void SetGO(GameObject go)
    {
        base.SetGO(go);
        // A missing slot is created empty, so the loop below finds no children and the friend
        // effect array ends up empty.
        Transform trans = GameObjectHelper.FindChildByTraverse(transform, "slot_shield", false);
        if (trans == null)
        {
            m_goShield = GameObjectHelper.CreateChildIfNotExisted(transform, "slot_shield");
            trans = m_goShield.transform;
        }
        else
        {
            m_goShield = trans.gameObject;
        }
        List<GameObject> goShieldFriendEffects = new List<GameObject>();
        for (int i = 0, count = trans.childCount; i < count; ++i)
        {
            Transform child = trans.GetChild(i);
            child.gameObject.layer = Constant.BlockFxRayLayer;
            if (child.name.StartsWith("shield_effect_friend"))
            {
                goShieldFriendEffects.Add(child.gameObject);
                child.gameObject.TrySetActive(false);
            }
            else if (child.name.StartsWith("shield_effect_enemy"))
            {
                child.gameObject.TrySetActive(false);
            }
        }
        // sort by name
        goShieldFriendEffects.Sort((a,b)=>a.name.CompareTo(b.name));
        m_goShieldFriendEffects = goShieldFriendEffects.ToArray();
        // ShowShield and SetShieldLevel may run before SetGO; their stored values are replayed
        // here once the slot exists.
        ShowShield(m_isShowShield);
        SetShieldLevel(m_shieldLevel);
    }
    public void ShowShield(bool isShow)
    {
        m_isShowShield = isShow;
        if (m_goShield != null)
            m_goShield.TrySetActive(isShow);
    }
    public void SetShieldLevel(int level)
    {
        m_shieldLevel = level;
        if (m_goShield != null)
        {
            // Friend effect i is shown when level >= i, for at most three effects: level 0 shows
            // only the first, level 2 shows all three, and a negative level hides them all.
            for (int i = 0; i < 3 && i < m_goShieldFriendEffects.Length; i++)
            {
                m_goShieldFriendEffects[i].TrySetActive(level >= i);
            }
        }
    }
    public void ShowBreakShield()
    {
        string str = StringEx.ExGetCampEffect("reinhardt_posui", m_hero);
        SEffectTimeout se = SEffectManager.singleton.GetEffect<SEffectTimeout>(str);
        if (se != null)
        {
            // Placed at the first friendly effect, or at the model when the slot has no friend effects.
            se.Init(null,
                (m_goShieldFriendEffects != null && m_goShieldFriendEffects.Length > 0) ? m_goShieldFriendEffects[0].transform.position : transform.position,
                Space.World,
                0,
                -1,
                string.Empty);
            se.Play();
        }
        m_hero.PlaySoundFx("dachui_dunpaiposui", m_hero.heroData.alive);
    }

    protected override void UpdateHorizAngle()
    {
        // No turn animation plays while moving or jumping; Jump records the take-off angle, so
        // counting resumes from there.
        if (m_lastIsMove || m_lastIsJump)
            return;

        // Yaw change since the stored angle, wrapped into -180..180: with a stored angle of 350
        // and a current angle of 10, -340 becomes 20.
        float turnAngle = (transform.eulerAngles.y - m_lastHorizAngle);
        if (turnAngle > 180)
            turnAngle = turnAngle - 360;
        else if (turnAngle < -180)
            turnAngle = turnAngle + 360;

        // A turn of 90 degrees or more plays a turn animation and resets the stored angle, so
        // later frames measure from the new heading.
        if (turnAngle >= 90)
        {
            aniCtrl.PlayAni("turnRight" + (isShowShield ? "2" : ""));
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.PlayAni("horizAngle", 0.5f);
        }
        else if (turnAngle <= -90)
        {
            aniCtrl.PlayAni("turnLeft" + (isShowShield ? "2" : ""));
            m_lastHorizAngle = transform.eulerAngles.y;
            aniCtrl.PlayAni("horizAngle", 0.5f);
        }
        else
        {
            // Smaller turns blend horizAngle around 0.5: a 45-degree right turn gives 0.25 and a
            // 45-degree left turn gives 0.75.
            aniCtrl.PlayAni("horizAngle", 0.5f - turnAngle / 90 * 0.5f);
        }
    }
    public override void Jump()
    {
        aniCtrl.PlayAni("jumpStart" + (isShowShield ? "2" : ""));
        m_lastIsJump = true;
        aniCtrl.PlayAni("horizAngle", 0.5f);
        m_lastHorizAngle = transform.eulerAngles.y;
    }
    public override void JumpAtTopPoint()
    {
        aniCtrl.PlayAni("jumpEnd" + (isShowShield ? "2" : ""));
    }
    public override void JumpFinished()
    {
        if (m_hero.status.jump)
            aniCtrl.PlayAni("jumpHuanchong" + (isShowShield ? "2" : ""));
        m_lastIsJump = false;
    }
    public bool isShowShield { get { return m_isShowShield; } }
    /// <summary>
    /// Starts at int.MaxValue, so a model loaded before any level is set shows all three friend
    /// effects.
    /// </summary>
    protected int m_shieldLevel = int.MaxValue;
}
