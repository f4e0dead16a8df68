/*
 * Builds or reuses a child camera named "FVCamera" under a given slot and sets it up as an
 * overlay: perspective, main-player layers only, depth 1 with depth-only clearing so it draws over
 * lower-depth cameras, and a 0.01 to 10 clip range. Init must run before the other members, which
 * dereference the camera. Mirroring scales the projection matrix by -1 on x; SetFOV and
 * SetFarClipPlane read the mirror sign, rebuild the matrix and reapply it.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class FVCamera
{
    GameObject m_kCamGO;
    Transform m_kCamTransform;
    Camera m_kCamera;
    Animation m_kAni;
    int m_kFOV;
    string m_kLastAnimation;
    bool m_kIsPlaying;

    ColorCorrectionCurves m_kColorCorrectionCurves;
    /// <summary>
    /// Starts at 1, so the first FlipMainCamera flips only if the HoldHand parameter is not 1.
    /// </summary>
    float m_kWeaponHoldHand = 1f;

    public FVCamera()
    {

    }

    public void Init(Transform slot, int fov = 60)
    {
        m_kFOV = fov;
        m_kCamTransform = slot.Find("FVCamera");
        if (m_kCamTransform == null)
        {
            m_kCamGO = new GameObject("FVCamera");
        }
        else
        {
            m_kCamGO = m_kCamTransform.gameObject;
            m_kCamGO.TrySetActive(true);
        }
        m_kCamTransform = m_kCamGO.transform;
        m_kCamTransform.SetParent(slot);
        m_kCamTransform.ResetLocal();
        m_kCamera = m_kCamGO.AddMissingComponent<Camera>();
        m_kCamera.ResetProjectionMatrix();
        m_kCamera.orthographic = false;
        m_kCamera.fieldOfView = fov;
        m_kCamera.cullingMask = SGameSetting.LAYER_MASK_MAIN_PLAYER | SGameSetting.LAYER_MASK_MAIN_PLAYER_ENEMY;
        m_kCamera.depth = 1f;
        m_kCamera.nearClipPlane = 0.01f;
        m_kCamera.farClipPlane = 10f;
        m_kCamera.clearFlags = CameraClearFlags.Depth;
        m_kCamera.useOcclusionCulling = false;
        m_kAni = m_kCamGO.AddMissingComponent<Animation>();
        m_kAni.playAutomatically = false;

        
        // Added disabled with saturation 0, so enabling it through colorCorrectionCurves renders
        // in grey.
        m_kColorCorrectionCurves = m_kCamGO.AddMissingComponent<ColorCorrectionCurves>();
        m_kColorCorrectionCurves.saturation = 0f;
        m_kColorCorrectionCurves.enabled = false;

        FlipMainCamera();
    }

    public void FlipMainCamera()
    {
        // Each flip multiplies in another x-scale of -1, so two flips cancel; e.g. HoldHand 0
        // flips and stores 0, a second call with 0 does nothing, and a later 1 flips back.
        if (m_kCamera != null && GlobalBattleParams.singleton.GetBattleParam("HoldHand") != m_kWeaponHoldHand)
        {
            m_kWeaponHoldHand = GlobalBattleParams.singleton.GetBattleParam("HoldHand");
            Matrix4x4 current = m_kCamera.projectionMatrix;
            current *= Matrix4x4.Scale(new Vector3(-1, 1, 1));
            m_kCamera.projectionMatrix = current;
        }
    }

    /// <summary>
    /// Compares the two passed values, not stored state, so each call with differing values flips
    /// the projection once more.
    /// </summary>
    public void FlipMainCamera(int holdHand, int m_kWeaponHoldHand)
    {
        if (m_kCamera != null && holdHand != m_kWeaponHoldHand)
        {
            m_kWeaponHoldHand = holdHand;
            Matrix4x4 current = m_kCamera.projectionMatrix;
            current *= Matrix4x4.Scale(new Vector3(-1, 1, 1));
            m_kCamera.projectionMatrix = current;
        }
    }

    public void Release()
    {
        if (m_kCamGO != null)
        {
            // Deactivated rather than destroyed, so a later Init on the same slot finds and reuses
            // it.
            m_kCamGO.TrySetActive(false);
        }
        m_kCamGO = null;
        m_kCamTransform = null;
        m_kCamera = null;
        m_kAni = null;
        m_kLastAnimation = null;
        m_kIsPlaying = false;
    }

    public void PlayAni(string ani)
    { 
        
    }

    public void StopAni()
    {
        if (m_kLastAnimation.IsNullOrEmpty())
        {
            return;
        }
        AnimationState state = m_kAni[m_kLastAnimation];
        if (state != null)
        {
            // Speed 0 freezes the clip at its current frame instead of rewinding it.
            state.speed = 0;
        }
        m_kLastAnimation = "";
        m_kIsPlaying = false;
    }

    public bool IsPlaying
    {
        get
        {
            return m_kIsPlaying;
        }
    }

    public void SetFOV(float radio)
    {
        bool mirrored = m_kCamera.projectionMatrix.m00 < 0;
        // radio scales the field of view given to Init; e.g. Init(slot, 60) then SetFOV(1.5f)
        // gives 90.
        m_kCamera.fieldOfView = m_kFOV * radio;
        RebuildProjection(mirrored);
    }

    public void SetFarClipPlane(float clip) {
        bool mirrored = m_kCamera.projectionMatrix.m00 < 0;
        m_kCamera.farClipPlane = clip;
        RebuildProjection(mirrored);
    }

    /// <summary>
    /// ResetProjectionMatrix drops the custom matrix, mirror included, so Unity rebuilds the
    /// projection from field of view and clip planes; without it an earlier matrix would keep
    /// overriding the new values. The mirror is then multiplied back in.
    /// </summary>
    private void RebuildProjection(bool mirrored)
    {
        m_kCamera.ResetProjectionMatrix();
        if (mirrored)
        {
            m_kCamera.projectionMatrix = m_kCamera.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
        }
    }

    public Vector3 WorldToScreenPoint(Vector3 point)
    {
        return m_kCamera.WorldToScreenPoint(point);
    }

    public Vector3 ScreenToWorldPoint(Vector3 point)
    {
        return m_kCamera.ScreenToWorldPoint(point);
    }

    public bool enable
    {
        set
        {
            m_kCamera.enabled = value;
        }
    }

    public ColorCorrectionCurves colorCorrectionCurves
    {
        get
        {
            return m_kColorCorrectionCurves;
        }
    }
}
