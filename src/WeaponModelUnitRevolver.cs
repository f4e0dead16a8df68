using UnityEngine;

public class WeaponModelUnitRevolver : WeaponModelUnit
{
    public override Transform GetSlot(string slotName)
    {
        Transform slot = base.GetSlot(slotName);
        if (slot == null)
        {
            //从主角模型获得所有挂点
            slot = m_hmum.GetSlot(slotName);
        }

        return slot;
    }
}
