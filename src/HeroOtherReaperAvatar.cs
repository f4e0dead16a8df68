/*
 * Remote hero type with fixed static hero ids. It spawns a pooled explosion effect at its position
 * when it dies and again when it is released, each time before the base class handles the event.
 */
using UnityEngine;

public class HeroOtherReaperAvatar : HeroOther
{
    public static int HeroId = 10041;
    public static int HeroMasterId = 1004;
    
    public override void Proto_Die(HeroDieParam param)
    {
        var effect = SEffectManager.singleton.GetEffect<SEffectTimeout>("baozha_missile");
        effect.Init(global::졶.SceneManager.singleton.m_effectsParent, position, Space.World, SGameSetting.LAYER_VALUE_DEFAULT);
        effect.Play();
        base.Proto_Die(param);
        Debug.LogError("avatar die......");
    }

    public override void Release(bool cache)
    {
        var effect = SEffectManager.singleton.GetEffect<SEffectTimeout>("baozha_missile");
        effect.Init(global::졶.SceneManager.singleton.m_effectsParent, position, Space.World, SGameSetting.LAYER_VALUE_DEFAULT);
        effect.Play();
        base.Release(cache);
        Debug.LogError("Release......");
    }
}
