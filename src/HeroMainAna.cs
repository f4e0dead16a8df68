/*
 * A hero variant that installs its own aim-assist selectors in Init, one picking several friendly
 * targets and one for enemies, and disables the single-friend property so callers read the whole
 * selection through AssistSelectFriends or its id list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroMainAna : HeroMain
{
    private NanoBoostSkill m_nanoBoostSkill;

    public NanoBoostSkill nanoBoostSkill
    {
        // Falls back to a lookup in the skill manager while the field is null.
        get { return m_nanoBoostSkill ?? skillMgr.GetSkill<NanoBoostSkill>(); }
    }

    //  安娜的任何情况的辅助瞄准目标都由安娜来选，而不像原来那样的父类选目标
    public override void Init(HeroInitParam param)
    {
        base.Init(param);
        AssistSelectAnaBaby babySelect = new AssistSelectAnaBaby();
        // The friendly selector is initialised with 20 before it replaces the base selector.
        babySelect.Init(20);
        m_assistSelectFriend = babySelect;
        m_assistSelectEnemy = new AssistSelectAna();
    }

    public override HeroBase AssistSelectFriend
    {
        get
        {
            // 父类选目标的逻辑失效，直接调用AssistSelectFriends
            return null;
        }
    }

    public HeroBase[] AssistSelectFriends()
    {
        return m_assistSelectFriend.GetSelects();
    }

    public int[] AssistSelectFriendsId()
    {
        List<int> liId = new List<int>();
        foreach (HeroBase friend in m_assistSelectFriend.GetSelects())
        {
            // Only friends with a model unit contribute their ids.
            if (friend != null && friend.modelUnit != null)
            {
                liId.Add(friend.id);
            }
        }
        return liId.ToArray();
    }
}
