using UnityEngine;

/// <summary>
/// The battle's scene camera: a rig root the camera modes move, with the scene camera under it.
/// Made on entering a battle; gives the view (slot position, directions, rays) to the battle
/// code and runs the current camera mode every frame.
/// </summary>
public class CameraManager
{
    public static CameraManager singleton;

    private Transform m_root;

    private Camera m_camera;

    private SceneCameraCtrl m_cameraCtrl;

    public CameraManager()
    {
        singleton = this;
        m_camera = Camera.main;
        if (m_camera == null)
        {
            GameObject go = new GameObject("SceneCamera");
            m_camera = go.AddComponent<Camera>();
        }
        GameObject root = new GameObject("SceneCameraRoot");
        // The rig is made before the battle scene loads and holds the camera through it.
        Object.DontDestroyOnLoad(root);
        m_root = root.transform;
        m_root.position = m_camera.transform.position;
        m_root.rotation = m_camera.transform.rotation;
        m_camera.transform.SetParent(m_root);
        m_cameraCtrl = new SceneCameraCtrl(m_root, m_camera);
        root.AddComponent<SceneCameraDriver>().ctrl = m_cameraCtrl;
    }

    public Camera camera { get { return m_camera; } }

    public Camera SceneCamera { get { return m_camera; } }

    public Transform transform { get { return m_camera.transform; } }

    public Vector3 position { get { return m_camera.transform.position; } }

    /// <summary>Where the camera stands; setting it moves the rig there.</summary>
    public Vector3 positionSlot
    {
        get { return m_camera.transform.position; }
        set
        {
            m_root.position = value;
            m_camera.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>The camera's facing in euler angles; setting it turns the rig so.</summary>
    public Vector3 angleSlot
    {
        get { return m_camera.transform.eulerAngles; }
        set
        {
            m_root.eulerAngles = value;
            m_camera.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>Whether the scene camera's rig is shown.</summary>
    public bool active
    {
        get { return m_root.gameObject.activeSelf; }
        set { m_root.gameObject.SetActive(value); }
    }

    public Vector3 forwardCamera { get { return m_camera.transform.forward; } }

    public Vector3 rightCamera { get { return m_camera.transform.right; } }

    /// <summary>
    /// Pitch (x) and yaw (y) of the view in degrees, each in -180..180.
    /// </summary>
    public Vector3 localAngleSlot
    {
        get
        {
            Vector3 euler = m_camera.transform.eulerAngles;
            return new Vector3(Mathf.DeltaAngle(0f, euler.x), Mathf.DeltaAngle(0f, euler.y), 0f);
        }
    }

    public float fieldOfView
    {
        get { return m_camera.fieldOfView; }
        set { m_camera.fieldOfView = value; }
    }

    /// <summary>
    /// Zooms the view: the ratio scales the field of view the camera had when first zoomed, so 1
    /// gives it back.
    /// </summary>
    public void SetFOV(float ratio)
    {
        if (m_baseFov <= 0f)
        {
            m_baseFov = m_camera.fieldOfView;
        }
        m_camera.fieldOfView = m_baseFov * ratio;
    }

    private float m_baseFov;

    /// <summary>The aim ray through the centre of the view.</summary>
    public Ray ray { get { return new Ray(positionSlot, forwardCamera); } }

    /// <summary>The ray from the view towards the target point.</summary>
    public Ray GetRay(Vector3 target)
    {
        return new Ray(positionSlot, (target - positionSlot).normalized);
    }

    /// <summary>The far end of the aim ray (1000 units out), where a shot that hits nothing ends.</summary>
    public static Vector3 rayEndPos
    {
        get { return singleton != null ? singleton.GetPoint(1000f) : Vector3.zero; }
    }

    /// <summary>The point at the distance along the aim ray.</summary>
    public Vector3 GetPoint(float distance)
    {
        return ray.GetPoint(distance);
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        return m_camera.WorldToScreenPoint(position);
    }

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        return m_camera.ScreenToWorldPoint(position);
    }

    public SceneCameraCtrl cameraCtrl { get { return m_cameraCtrl; } }

    /// <summary>The running shake, which callers can stop.</summary>
    public SceneCameraCtrl CameraShake { get { return m_cameraCtrl; } }

    public void SetOcclusionCulling(bool on)
    {
        m_camera.useOcclusionCulling = on;
    }

    /// <summary>Leaves the current mode and stops any shake.</summary>
    public void Reset()
    {
        m_cameraCtrl.Release();
    }

    /// <summary>Runs the camera controller with the frame loop.</summary>
    private class SceneCameraDriver : MonoBehaviour
    {
        public SceneCameraCtrl ctrl;

        private void Update()
        {
            ctrl.Update();
        }

        private void LateUpdate()
        {
            ctrl.LateUpdate();
        }
    }
}
