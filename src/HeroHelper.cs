using UnityEngine;

/// <summary>
/// Points on a hero's model that skill effects are placed at; the model root when the slot is missing.
/// </summary>
public static class HeroHelper
{
    /// <summary>The chest: the centre a charge starts from.</summary>
    public static Transform GetChargeCenterPoint(HeroBase hero)
    {
        return GetSlot(hero, "Bip_Chest");
    }

    /// <summary>The right hand: where a thrown or fired bullet starts.</summary>
    public static Transform GetBulletStartTransform(HeroBase hero)
    {
        return GetSlot(hero, "Bip_RightHand");
    }

    private static Transform GetSlot(HeroBase hero, string slotName)
    {
        Transform slot = hero.modelUnit.GetSlot(slotName);
        return slot != null ? slot : hero.modelUnit.transform;
    }
}
