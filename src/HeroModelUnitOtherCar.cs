/*
 * Car variant of the other-hero model. It listens for game-state changes from SetGO until Release
 * and resets Energy to zero when a game begins. It also rate-limits hit sounds for one bullet
 * type.
 */
using UnityEngine;

public class HeroModelUnitOtherCar : HeroModelUnitOther
{
    private float m_lastTimePlayHitOtherSound = 0;

    protected override void SetGO(GameObject go)
    {
        base.SetGO(go);
        GameDispatcher.AddOrRemoveEventListener<GameState>(SGameEvent.OW_GAMESTATE_CHANGE, _OnGameStateChange, true);
    }

    void _OnGameStateChange(GameState aState)
    {
        if (aState == GameState.Begin)
        {
            Energy = 0f;
        }
    }

    public override void Behit(HeroBeHitParam param)
    {
        base.Behit(param);
    }

    public override void PlayHitOtherSound(bool isHead, int bullutId)
    {
        // 节补子弹间隔音效放特殊情况
        if (bullutId == WeaponUnitGunZarya.BULLET_ID)
        {
            // Only this bullet id is throttled, by real time. With a 0.2 s interval, hits at 0.0,
            // 0.1 and 0.25 s play sound only at 0.0 and 0.25.
            if (Time.realtimeSinceStartup - m_lastTimePlayHitOtherSound > WeaponUnitGunZarya.HIT_SOUND_INTERVAL)
            {
                m_lastTimePlayHitOtherSound = Time.realtimeSinceStartup;
                base.PlayHitOtherSound(isHead, bullutId);
            }
        }
        else
        {
            base.PlayHitOtherSound(isHead, bullutId);
        }

    }

    public override void Release()
    {
        base.Release();
        GameDispatcher.AddOrRemoveEventListener<GameState>(SGameEvent.OW_GAMESTATE_CHANGE, _OnGameStateChange, false);
    }
}
