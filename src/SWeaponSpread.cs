/*
 * Tracks a weapon's current spread and places the crosshair from it. Spread is the sum of a
 * stance-based base value, a movement term and a jump term. Update decays these each frame toward
 * their resting values. ApplySpread runs the same update, triggers any configured camera shake and
 * tween, returns the current spread, then grows the base value for the next shot. Nothing happens
 * until a spread config is set, and Init must supply the weapon and hero first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SWeaponSpread
{
    private SWeaponBase mWeapon;
    private HeroBase mHero;
    private ConfigSpreadLine mSpreadCfg;
    private ConfigCameraShakeLine mCameraShakeCfg;
    private ConfigCameraTweenLine mCameraTweenCfg;
    private Vector2 mSpreadOffset = Vector2.zero;
    private RectTransform[] mCrossHairs;
    private int mRecoilCount;
    private float mRecoil;
    /// <summary>
    /// Base spread in degrees. The decay step raises it to the stance's initial value when it falls
    /// below, and the fire step caps it at the stance's maximum.
    /// </summary>
    private float __accuracy;
    private float mRoll;
    private float mMovementAccuracy;
    private float mJumpAccuracy;

    public void Init(SWeaponBase weapon)
    {
        mWeapon = weapon;
        mHero = weapon.hero;
    }

    public void SetSpreadCfg(ConfigSpreadLine spreadCfg)
    {
        if (mSpreadCfg != spreadCfg)
        {
            mSpreadCfg = spreadCfg;
            if (spreadCfg != null)
            {
                // Switching to a different config starts the jump term at its maximum; it then
                // decays only while the hero is not jumping.
                mJumpAccuracy = spreadCfg.SpreadJumpMax;
            }
        }
    }

    public void SetCameraShake(ConfigCameraShakeLine cameraShake)
    {
        if (mCameraShakeCfg != cameraShake)
        {
            mCameraShakeCfg = cameraShake;
        }
    }

    public void SetCameraTween(ConfigCameraTweenLine cameraTween)
    {
        if (mCameraTweenCfg != cameraTween)
        {
            mCameraTweenCfg = cameraTween;
        }
    }

    public void Update()
    {
        if (mSpreadCfg == null) { return; }
        UpdateSpread();
    }

    public void ClearRecoilAndSpread()
    {
        mRecoil = 0;
        mRecoilCount = 0;
        mMovementAccuracy = 0;
        mJumpAccuracy = 0;
        mRoll = 0;
        if (mSpreadCfg != null)
        {
            // A true standOrCrouch selects the standing values and false selects the crouching
            // ones.
            if (GetHero().status.standOrCrouch)
            {
                __accuracy = mSpreadCfg.StandSpreadInitial;
            }
            else
            {
                __accuracy = mSpreadCfg.CrouchSpreadInitial;
            }
        }
    }

    public float ApplySpread()
    {
        if (mSpreadCfg == null) { return 0; }
        UpdateSpread();
        FireRecoil();
        AddFireSpread();
        return mRoll;
    }

    public void FireRecoil()
    {
        if (mCameraShakeCfg != null)
        {
            CameraManager.singleton.cameraCtrl.CameraShake(mCameraShakeCfg);
        }
        if (mCameraTweenCfg != null)
        {
            CameraManager.singleton.cameraCtrl.CameraTween(mCameraTweenCfg, 1f);
        }
    }

    private void AddFireSpread()
    {
        if (GetHero().status.standOrCrouch)
        {
            // The returned roll uses the spread before this shot's increase, so the first shot
            // after a reset fires at the initial spread.
            mRoll = __accuracy;
            __accuracy += mSpreadCfg.StandSpreadFireAdd;
            // Example: initial 1, add 0.5 and max 2 give rolls of 1, 1.5, 2, 2 for shots with no
            // time passing between them.
            __accuracy = Mathf.Min(__accuracy, mSpreadCfg.StandSpreadMax);
        }
        else
        {
            mRoll = __accuracy;
            __accuracy += mSpreadCfg.CrouchSpreadFireAdd;
            __accuracy = Mathf.Min(__accuracy, mSpreadCfg.CrouchSpreadMax);
        }
        mRoll += mMovementAccuracy + mJumpAccuracy;
    }

    private float ScaleDecaySpeed(float a)
    {
        return a;
    }

    void UpdateSpread()
    {
        if (mSpreadCfg == null || !GetHero().heroData.alive) { return; }

        // Works on local copies and writes all three back at the end; while the hero is dead,
        // nothing changes.
        var jumpAccuracy = mJumpAccuracy;
        var movementAccuracy = mMovementAccuracy;
        var _accuracy = __accuracy;

        if (mCrossHairs == null)
        {
            mCrossHairs = PanelCrosshairs.m_crossHairs;
        }

        RectTransform circleRtr = PanelCrosshairs.m_CircleCrossImage;
        Image circleImg = PanelCrosshairs.m_CircleImg;

        var fdegree = _accuracy + jumpAccuracy + movementAccuracy;
        if (GetWeapon().isZoomOrOut)
        {
            fdegree *= mSpreadCfg.SpreadSightsFactor;
        }

        var spreadDispMin = mSpreadCfg.SpreadDispMin;
        var fieldOfView = CameraManager.singleton.fieldOfView;
        // A zero minimum display spread falls back to 0.5 degrees, so the crosshair offset never
        // reaches zero.
        var finalFdegree = Mathf.Approximately(spreadDispMin, 0) ? 0.5f : spreadDispMin;
        // Projects the spread angle to screen pixels as half the UI height times tan(spread) /
        // tan(half the field of view). Example: a height of 1080, a spread of 2° and a field of
        // view of 60° give 540 × 0.0349 / 0.577 ≈ 32.7 px.
        var a = 0.5f * UIManager.m_resolution.y * Mathf.Tan(Mathf.Max(finalFdegree, fdegree) * Mathf.PI / 180f) / Mathf.Tan(fieldOfView / 2 * Mathf.PI / 180f);

        // The four arms are pushed out right, up, left and down by that distance; the array must
        // hold five entries, though only the first four are moved.
        if (mCrossHairs != null && mCrossHairs.Length == 5 && mCrossHairs[0] != null && mCrossHairs[1] != null && mCrossHairs[2] != null && mCrossHairs[3] != null)
        {
            mCrossHairs[0].anchoredPosition = new Vector2(a, 0);
            mCrossHairs[1].anchoredPosition = new Vector2(0, a);
            mCrossHairs[2].anchoredPosition = new Vector2(-a, 0);
            mCrossHairs[3].anchoredPosition = new Vector2(0, -a);
        }
        if (circleRtr != null)
        {
            // The circle's size is 30 + offset, but it stays at its last size once the offset
            // reaches 200.
            if (a < 200)
            {
                circleRtr.sizeDelta = new Vector2(30 + a, 30 + a);
            }
            if (circleRtr.sizeDelta.x < 0)
            {
                circleImg.enabled = false;
            }
            else
            {
                circleImg.enabled = true;
            }
        }
        if (GetHero().status.standOrCrouch)
        {
            var __standInitialAccuracy = mSpreadCfg.StandSpreadInitial;

            // Decays at the configured speed per second and clamps at the initial value; for
            // example, 5 with speed 4 and a 0.5 s frame becomes 3.
            if (_accuracy >= __standInitialAccuracy)
                _accuracy -= Time.deltaTime * ScaleDecaySpeed(mSpreadCfg.StandSpreadDecaySpeed);
            if (_accuracy < __standInitialAccuracy)
            {
                _accuracy = __standInitialAccuracy;
            }
        }
        else
        {
            var __crouchInitialdAccuracy = mSpreadCfg.CrouchSpreadInitial;
            if (_accuracy >= __crouchInitialdAccuracy)
                _accuracy -= Time.deltaTime * ScaleDecaySpeed(mSpreadCfg.CrouchSpreadDecaySpeed);
            if (_accuracy < __crouchInitialdAccuracy)
            {
                _accuracy = __crouchInitialdAccuracy;
            }
        }

        if (GetHero().status.move)
        {
            // While the hero moves, the term follows the current speed times a factor and is
            // capped at the configured maximum, with no ramp.
            movementAccuracy = GetHero().heroCtrl.moveSpeed * mSpreadCfg.SpreadMovementFactor;
            movementAccuracy = Mathf.Min(movementAccuracy, mSpreadCfg.SpreadMovementMax);
        }
        else
        {
            // When the hero is still, the term decays to zero rather than dropping at once.
            if (movementAccuracy > 0)
            {
                movementAccuracy -= Time.deltaTime * ScaleDecaySpeed(mSpreadCfg.SpreadMovementDecaySpeed);
                if (movementAccuracy < 0)
                {
                    movementAccuracy = 0;
                }
            }
        }
        if (jumpAccuracy > 0)
        {
            if (!GetHero().status.jump)
            {
                jumpAccuracy -= Time.deltaTime * ScaleDecaySpeed(mSpreadCfg.SpreadJumpDecaySpeed);
                if (jumpAccuracy < 0)
                {
                    jumpAccuracy = 0;
                }
            }
        }

        __accuracy = _accuracy;
        mMovementAccuracy = movementAccuracy;
        mJumpAccuracy = jumpAccuracy;
    }

    private SWeaponBase GetWeapon()
    {
        return mWeapon;
    }

    private HeroBase GetHero()
    {
        return mHero;
    }
}
