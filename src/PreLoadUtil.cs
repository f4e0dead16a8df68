/*
 * Warms the pools for a missile bullet and its hit effect by taking each from its manager and
 * handing it straight back. This way the first real shot does not have to load them.
 */
using UnityEngine;

public class PreLoadUtil
{
    public static void PreLoadMissileBullet(ConfigBulletLine bulletCfg, SBulletManager bulletMgr, HeroBase hero)
    {
        if (bulletCfg == null || bulletMgr == null)
        {
            return;
        }
        // 预加载 导弹
        SBulletBase bullet = bulletMgr.GetBullet(bulletCfg);
        bulletMgr.Reclaim(bullet);
        // 预加载 导弹的爆炸特效
        if (!string.IsNullOrEmpty(bulletCfg.HitEffect))
        {
            // hero is not null-checked here, so it must be non-null whenever the bullet has a
            // HitEffect. Its isEnemy flag chooses the effect name.
            string effectResPath = SEffectManager.GetEffectName(bulletCfg.HitEffect, hero.isEnemy);
            SEffectTimeout effect = SEffectManager.singleton.GetEffect<SEffectTimeout>(effectResPath);
            effect.Init(global::졶.SceneManager.singleton.m_effectsParent, hero.position, UnityEngine.Space.World, SGameSetting.LAYER_VALUE_DEFAULT);
            effect.Stop(false);
            SEffectManager.singleton.Reclaim(effect);
        }
    }
}
