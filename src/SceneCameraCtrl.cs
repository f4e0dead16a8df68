using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the scene camera's modes (one instance of each kind) and runs the current one; also
/// plays camera shakes and tweens, as a rotation and offset of the scene camera that die away.
/// </summary>
public class SceneCameraCtrl
{
    private Transform m_root;

    private Camera m_camera;

    private Dictionary<Type, SceneCameraModeBase> m_modes = new Dictionary<Type, SceneCameraModeBase>();

    private SceneCameraModeBase m_curMode;

    private Vector3 m_kickEuler;

    private Vector3 m_kickPos;

    private float m_kickTime;

    private float m_kickDuration;

    private Quaternion m_appliedRot = Quaternion.identity;

    private Vector3 m_appliedPos;

    public SceneCameraCtrl(Transform root, Camera camera)
    {
        m_root = root;
        m_camera = camera;
    }

    public SceneCameraModeBase curMode { get { return m_curMode; } }

    /// <summary>
    /// Leaves the current mode and enters the given one, made and set up on its first use.
    /// </summary>
    public T SwitchMode<T>() where T : SceneCameraModeBase, new()
    {
        SceneCameraModeBase mode;
        if (!m_modes.TryGetValue(typeof(T), out mode))
        {
            mode = new T();
            mode.Init(m_root);
            m_modes.Add(typeof(T), mode);
        }
        if (m_curMode != null)
        {
            m_curMode.Leave();
        }
        m_curMode = mode;
        mode.Reset();
        mode.InitLookingTransform(m_root);
        mode.Enter();
        return (T)mode;
    }

    public void SetTarget(Transform target)
    {
        if (m_curMode != null)
        {
            m_curMode.SetTarget(target);
        }
    }

    /// <summary>A random kick between the configured pitch and yaw limits (first entry).</summary>
    public void CameraShake(ConfigCameraShakeLine cfg)
    {
        if (cfg == null || cfg.MinPitch == null || cfg.MinPitch.Length == 0)
        {
            return;
        }
        float pitch = UnityEngine.Random.Range(cfg.MinPitch[0], cfg.MaxPitch[0]);
        float yaw = UnityEngine.Random.Range(cfg.MinYaw[0], cfg.MaxYaw[0]);
        Kick(new Vector3(-pitch, yaw, 0f), Vector3.zero, 0.15f);
    }

    /// <summary>Moves and turns the camera by the tween's offsets, scaled, then back over its time.</summary>
    public void CameraTween(ConfigCameraTweenLine cfg, float scale)
    {
        if (cfg == null)
        {
            return;
        }
        Kick(cfg.Rot * scale, cfg.Pos * scale, Mathf.Max(cfg.PosT, cfg.RotT, 0.05f));
    }

    public void CameraTween(int tweenId, float scale)
    {
        CameraTween(SGlobalConfig.cameraTween.GetLine(tweenId), scale);
    }

    /// <summary>Stops a running shake or tween.</summary>
    public void Stop()
    {
        m_kickDuration = 0f;
        m_kickEuler = Vector3.zero;
        m_kickPos = Vector3.zero;
    }

    public void Update()
    {
        // Takes back last frame's kick, so the modes see the camera's own pose.
        Transform cam = m_camera.transform;
        cam.localRotation = cam.localRotation * Quaternion.Inverse(m_appliedRot);
        cam.localPosition -= m_appliedPos;
        m_appliedRot = Quaternion.identity;
        m_appliedPos = Vector3.zero;
        if (m_curMode != null)
        {
            m_curMode.Update();
        }
    }

    public void LateUpdate()
    {
        if (m_curMode != null)
        {
            m_curMode.LateUpdate();
        }
        if (m_kickDuration > 0f)
        {
            float left = 1f - (Time.time - m_kickTime) / m_kickDuration;
            if (left <= 0f)
            {
                Stop();
                return;
            }
            m_appliedRot = Quaternion.Euler(m_kickEuler * left);
            m_appliedPos = m_kickPos * left;
            Transform cam = m_camera.transform;
            cam.localRotation = cam.localRotation * m_appliedRot;
            cam.localPosition += m_appliedPos;
        }
    }

    /// <summary>Leaves the current mode and forgets the modes.</summary>
    public void Release()
    {
        if (m_curMode != null)
        {
            m_curMode.Leave();
        }
        m_curMode = null;
        m_modes.Clear();
        Stop();
    }

    private void Kick(Vector3 euler, Vector3 pos, float duration)
    {
        m_kickEuler = euler;
        m_kickPos = pos;
        m_kickTime = Time.time;
        m_kickDuration = duration;
    }
}
