/*
 * Empty HeroModelTv subclass that HeroModelUnitMainReaper creates as its third-person model.
 */
using UnityEngine;


public class HeroModelTvReaper : HeroModelTv
{
    
}
