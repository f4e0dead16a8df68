/*
 * Looks up a slot in the weapon's own cache and, when that yields null, falls back to the hero
 * model's slot of the same name.
 */
using UnityEngine;

public class WeaponModelUnitRevolver : WeaponModelUnit
{
    public override Transform GetCacheGo(string slotName)
    {
        Transform slot = base.GetCacheGo(slotName);
        if (slot == null)
        {
            //从主角模型获得所有挂点
            slot = _heroModelUnit.GetSlot(slotName);
        }

        return slot;
    }
}
