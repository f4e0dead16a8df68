/*
 * Other players' model that sets stopAttack before running the base death.
 */
using UnityEngine;

public class HeroModelUnitOtherMccree : HeroModelUnitOtherTV
{
    public override void Die(HeroDieParam param)
    {
        aniCtrl.SetTrigger("stopAttack");
        base.Die(param);
    }
}
