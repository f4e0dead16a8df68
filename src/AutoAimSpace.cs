/*
 * Keeps a hero's auto-aim trigger capsule at a roughly constant on-screen size by regrowing it
 * with camera distance about once per second. It reads its size limits and the target height from
 * the role constants in Start, and AddAutoTargetObject supplies the owning hero through Init.
 */
using UnityEngine;

/// <summary>
/// 自动瞄准容器
/// </summary>
public class AutoAimSpace : MonoBehaviour
{
    const float calculate_interval = 1f;
    CapsuleCollider m_bpCol;
    float _R_Basic;
    float _R_ScanposoffsetXDividedByHeight;
    float _ColliderRadiusMin;
    float _ColliderHeightMin;
    Transform _Target;
    float _Ratio;
    float _screenHeight;
    HeroBase _Player;

    float m_fLastTimer;

    void Start()
    {
        float targetheight = ConfigManager.GetConfig<ConfigRoleConst>().m_dataArr[0].autoAimTargetHeight;
        _ColliderRadiusMin = ConfigManager.GetConfig<ConfigRoleConst>().m_dataArr[0].autoAimColliderRadius;
        _ColliderHeightMin = ConfigManager.GetConfig<ConfigRoleConst>().m_dataArr[0].autoAimColliderHeight;
        // tan(fov/2) × distance is half the visible world height. Multiplied by the target height
        // and divided by half the screen height in pixels, it becomes the world size of
        // targetheight pixels at that distance.
        _Ratio = Mathf.Tan((CameraManager.singleton.camera.fieldOfView * 0.5f) * Mathf.PI / 180f) * targetheight;
        _screenHeight = UIManager.m_resolution.y * 0.5f;
        _Target = base.transform.parent;
        m_bpCol = base.GetComponent<CapsuleCollider>();
        m_bpCol.center = new Vector3(0f, 0.8f, 0f);
        _R_Basic = 0.39f;
        _R_ScanposoffsetXDividedByHeight = 1f;
    }

    public void Init(HeroBase player)
    {
        _Player = player;
    }

    void Update()
    {
        // Recalculates at most once per calculate_interval seconds of level time.
        if (Time.timeSinceLevelLoad - m_fLastTimer < calculate_interval)
        {
            return;
        }

        m_fLastTimer = Time.timeSinceLevelLoad;

        if (_Target == null || m_bpCol == null ||
            CameraManager.singleton == null || _Player == null ||
            !_Player.heroData.alive || !_Player.isVisible ||
            HeroMain.singleton == null || !HeroMain.singleton.heroData.alive)
        {
            return;
        }

        // Example: with a 60° field of view (tan 30° ≈ 0.577), a target height of 100, a
        // 1080-pixel screen (540 half) and 20 units away, the scale is 0.577 × 100 × 20 / 540 ≈
        // 2.14.
        float distance = (_Ratio * (_Target.position - CameraManager.singleton.position).magnitude) / _screenHeight;
        if (distance > 1000f)
            return;
        // Continuing that example: the radius is max(min, 0.39 × 2.14 ≈ 0.83) and the height is
        // max(min, 2.14); the configured minimums keep close targets from shrinking.
        m_bpCol.radius = Mathf.Max(_ColliderRadiusMin, _R_Basic * distance);
        m_bpCol.height = Mathf.Max(_ColliderHeightMin, _R_ScanposoffsetXDividedByHeight * distance);
    }
}
