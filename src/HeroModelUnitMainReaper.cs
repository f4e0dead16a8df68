/*
 * Main-hero model unit that builds a HeroModelTvReaper from the hero's configured TV model right
 * after base manager setup.
 */
using UnityEngine;
public class HeroModelUnitMainReaper : HeroModelUnitMain
{
    protected override void InitMgr(HeroModelUnitInitParam param)
    {
        base.InitMgr(param);
        CreateTVModel();
    }
    protected override void CreateTVModel()
    {
        m_tvModel = new HeroModelTvReaper();
        m_tvModel.Init(hero.heroModelCfg.ModelTV, hero);
    }
}
