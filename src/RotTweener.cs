/*
 * Rotates its own transform toward a target Euler rotation, turning each axis by the shortest
 * signed angle at a constant speed so all three arrive together after the given time. TweenRot
 * computes per-axis totals and speeds, and Update advances them by Time.smoothDeltaTime, clamping
 * the last step so each axis lands exactly on its total. When given a target Transform, it also
 * re-aims once per MAX_TWEEN_TIME at that target's current rotation, using the time left.
 * Callbacks added through AddOnFinished run when every axis is done, or at once when a zero-time
 * call snaps.
 */
using UnityEngine;
using System;

/// <summary>
/// 动画控制器
/// 每帧更新旋转信息
/// </summary>
public class RotTweener : MonoBehaviour
{
    /// <summary>
    /// Interval, in seconds, at which a tween that follows a Transform recomputes its speeds toward
    /// the target's current rotation.
    /// </summary>
    private const float MAX_TWEEN_TIME = 1.0f;

    private Transform m_trans;
    private Transform m_targetTrans;
	private Action m_onFinished;

    // Degrees per second
    float x = 0f;
    float y = 0f;
    float z = 0f;

    /// <summary>
    /// Total signed degrees each axis must turn, from GetAngle; the speeds x, y and z are these
    /// divided by the tween time.
    /// </summary>
    float sx = 0f;  //tweenX
    float sy = 0f;  //tweenY
    float sz = 0f;   //tweenZ

    /// <summary>
    /// Degrees applied so far on each axis; compared with sx, sy and sz to detect the end of the
    /// tween.
    /// </summary>
    float m_accumlate_xSpeed = 0f;
    float m_accumlate_ySpeed = 0f;
    float m_accumlate_zSpeed = 0f;

    float m_accumlateDeltatime = 0f;

    float m_tweenTime = 0f;
    /// <summary>
    /// Seconds since the last re-aim at m_targetTrans; only advanced while a target is set.
    /// </summary>
    float m_totaldeltaSecond = 0f;


    bool m_xFinished = true;
    bool m_yFinished = true;
    bool m_zFinished = true;

    /// <summary>
    /// 旋转
    /// 保证 1 秒内 完成 
    /// </summary>
    public void TweenRot(float tweenTime, Transform target) {
        // Zero time snaps to the target, drops it and raises the callbacks at once, without
        // waiting for Update.
        if (tweenTime == 0) {
            m_trans.eulerAngles = target.eulerAngles;
            m_targetTrans = null;
            m_tweenTime = 0;
            m_xFinished = true;
            m_yFinished = true;
            m_zFinished = true;
			if(m_onFinished != null)
				m_onFinished();
            return;
        }
        m_tweenTime = tweenTime;
        m_targetTrans = target;
        // Speeds cover the full remaining time; Update shortens m_tweenTime and calls back here
        // every MAX_TWEEN_TIME.
        TweenRot(tweenTime, m_targetTrans.eulerAngles);
    }

    public void TweenRot(float tweenTime, Vector3 targetEuler) {
        if (tweenTime == 0) {
            m_trans.eulerAngles = targetEuler;
            m_xFinished = true;
            m_yFinished = true;
            m_zFinished = true;
			if(m_onFinished != null)
				m_onFinished();
            return;
        }

        m_xFinished = false;
        m_yFinished = false;
        m_zFinished = false;
        m_accumlate_xSpeed = 0f;
        m_accumlate_ySpeed = 0f;
        m_accumlate_zSpeed = 0f;

        sx = GetAngle(targetEuler.x, m_trans.eulerAngles.x);
        sy = GetAngle(targetEuler.y, m_trans.eulerAngles.y);
        sz = GetAngle(targetEuler.z, m_trans.eulerAngles.z);

        x = sx / tweenTime;
        y = sy / tweenTime;
        z = sz / tweenTime;
    }

    float GetAngle(float a, float b) {
        // Wraps the difference into [-180, 180] to take the shorter way round, e.g. a=10, b=350
        // gives -340, then 20, and a=350, b=10 gives -20; one correction suffices for eulerAngles
        // inputs in [0, 360).
        float angle = a - b;
        if (angle > 180) {
            angle -= 360;
        }
        if (angle < -180) {
            angle += 360;
        }
        return angle;
    }

    /// <summary>
    /// Clears every callback added through AddOnFinished, not just the last one.
    /// </summary>
    public void ResetFinished() {
        m_onFinished = null;
    }

	public void AddOnFinished(Action onFinish) {
		m_onFinished += onFinish;
	}

    public Action onFinished {
        get { return m_onFinished; }
    }

    public bool isFinished {
        get { return m_xFinished && m_yFinished && m_zFinished; }
    }

    void Awake () {
        m_trans = transform;
    }
    void OnEnable() {
        // Marking all axes unfinished makes the next Update step with the stored speeds; after
        // Stop those are zero, so that frame turns nothing and raises the finished callbacks.
        m_trans = transform;
        m_xFinished = false;
        m_yFinished = false;
        m_zFinished = false;
    }
    void OnDisable() {
        // m_targetTrans survives Stop here, so after re-enabling, Update keeps following the same
        // target and re-aims at the next interval.
        Transform target = m_targetTrans;
        Stop();
        m_targetTrans = target;
    }

    public void Stop() {
        m_targetTrans = null;
        x = 0f;
        y = 0f;
        z = 0f;
        sx = 0f;
        sy = 0f;
        sz = 0f;
        m_accumlate_xSpeed = 0f;
        m_accumlate_ySpeed = 0f;
        m_accumlate_zSpeed = 0f;

        m_xFinished = true;
        m_yFinished = true;
        m_zFinished = true;
    }

    void Update () {

        if (m_targetTrans != null) {
            // Example: TweenRot(2.5, target) re-aims after about 1 s with 1.5 s left, then with
            // 0.5 s left; at the next boundary the time is used up and the rotation snaps to the
            // target, either here or through TweenRot(0, ...) if an axis is still moving.
            m_totaldeltaSecond += Time.smoothDeltaTime;
            if (m_totaldeltaSecond >= MAX_TWEEN_TIME) {
                m_tweenTime -= m_totaldeltaSecond;
                m_totaldeltaSecond = 0f;
                if (m_tweenTime < 0) {
                    m_tweenTime = 0f;
                }
                if (m_tweenTime == 0f && isFinished) {
                    m_trans.eulerAngles = m_targetTrans.eulerAngles;
                    m_targetTrans = null;
                    return;
                }
                TweenRot(m_tweenTime, m_targetTrans);
                return;
            }
        }

        if (m_xFinished && m_yFinished && m_zFinished)
            return;

        float deltaX = 0f;
        float deltaY = 0f;
        float deltaZ = 0f;

        if (!m_xFinished) {
            deltaX = Time.smoothDeltaTime * x;
            m_accumlate_xSpeed += deltaX;
            if(Mathf.Abs(m_accumlate_xSpeed) >= Mathf.Abs(sx)) {
                // Trims the overshoot so the total applied equals sx exactly, e.g. sx=30 over 1 s
                // in 0.4 s frames applies 12, 12, then 6; an axis with sx=0 finishes on its first
                // frame with no change.
                deltaX -= (m_accumlate_xSpeed - sx);
                m_xFinished = true;
            }
        }
        if (!m_yFinished) {
            deltaY = Time.smoothDeltaTime * y;
            m_accumlate_ySpeed += deltaY;
            if (Mathf.Abs(m_accumlate_ySpeed) >= Mathf.Abs(sy)) {
                deltaY -= (m_accumlate_ySpeed - sy);
                m_yFinished = true;
            }
        }
        if (!m_zFinished) {
            deltaZ = Time.smoothDeltaTime * z;
            m_accumlate_zSpeed += deltaZ;
            if (Mathf.Abs(m_accumlate_zSpeed) >= Mathf.Abs(sz)) {
                deltaZ -= (m_accumlate_zSpeed - sz);
                m_zFinished = true;
            }
        }

        // All three axes are written together each frame, finished ones with a zero delta.
        Vector3 euler = m_trans.eulerAngles + new Vector3(deltaX, deltaY, deltaZ);
        m_trans.eulerAngles = euler;

        // Only reached while at least one axis was moving at the start of the frame, so the
        // callbacks run once per tween, not every frame.
        if (m_xFinished && m_yFinished && m_zFinished) {
            if (m_onFinished != null) {
				m_onFinished();
			}
        }
    }
}
