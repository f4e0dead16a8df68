/*
 * Shakes the CameraManager camera with a damped sine wave, with separate shakes for local position
 * and local Euler angles. Init records the rest pose. ShakePos and ShakeRot arm a shake along the
 * unit direction from that pose toward a target. Update runs each armed shake once its delay has
 * passed, offsetting the camera by A·e^(−k·t)·sin(2π·t/T). After tmax the shake runs on until the
 * wave crosses zero, then snaps back to the rest pose; Stop restores the pose at once.
 */
using UnityEngine;
using Assets.Scripts.Game;

public class DampedShake : MonoBehaviour {


public void Init(Vector3 posOrigin,Vector3 rotOrigin)
{
    m_isPosShaking = false;
    m_posOrigin = posOrigin;
    m_rotOrigin = rotOrigin;
}

/// <summary>
/// T is the period in seconds, so T = 0.25 gives four swings a second. A tmax near zero is ignored,
/// and any running position shake is left untouched. A target equal to the rest position gives a
/// zero direction and no motion.
/// </summary>
public void ShakePos(float a,float k, float T, Vector3 pos,float tmax,float delay = 0)//A,k,T,tmax
{
    if (Mathf.Approximately(tmax, 0))
        return;

    m_aPos = a;
    m_kPos = k;
    m_fPos = 1 / T;
    m_dirPos = (pos - m_posOrigin).normalized;
    m_tHmaxPos = tmax;
    m_delayPos = delay;
    m_isPosShaking = true;
    m_posSign = 0;
    m_posStartTime = Time.timeSinceLevelLoad;

}

public void ShakeRot(float a, float k, float T, Vector3 rot, float tmax, float delay = 0)//A,k,T,tmax
{
    if (Mathf.Approximately(tmax, 0))
        return;

    m_aRot = a;
    m_kRot = k;
    m_fRot = 1 / T;
    m_dirRot = (rot - m_rotOrigin).normalized;
    m_tHmaxRot = tmax;
    m_delayRot = delay;
    m_isRotShaking = true;
    m_rotSign = 0;
    m_rotStartTime = Time.timeSinceLevelLoad;

}

public void UpdatePosState()
{     
    float t = Time.timeSinceLevelLoad - m_posStartTime;
    float delta = m_aPos*Mathf.Exp(-m_kPos*t)*Mathf.Sin(2*Mathf.PI*m_fPos*t);

    // The first frame past tmax records which side of zero the wave is on; Mathf.Sign counts zero
    // as positive. Example: A=0.5, k=2, T=0.2, tmax=0.3. At t=0.31 the sine is negative, so the
    // sign is −1, and the shake stops once delta turns positive just after t=0.4.
    if ((t > m_tHmaxPos) && m_posSign == 0)
        m_posSign = (int)Mathf.Sign(delta);

    if ((t > m_tHmaxPos) && delta*m_posSign < 0)
    {
        delta = 0;
        m_isPosShaking = false;
    }

    CameraManager.singleton.camera.transform.localPosition = m_posOrigin + m_dirPos * delta;
}

void UpdateRotState()
{
    float t = Time.timeSinceLevelLoad - m_rotStartTime;
    float delta = m_aRot * Mathf.Exp(-m_kRot * t) * Mathf.Sin(2 * Mathf.PI * m_fRot * t);



    if ((t > m_tHmaxRot) && m_rotSign == 0)
        m_rotSign = (int)Mathf.Sign(delta);

    if ((t > m_tHmaxRot) && delta * m_rotSign < 0)
    {
        delta = 0;
        m_isRotShaking = false;
    }
    CameraManager.singleton.camera.transform.localEulerAngles = m_rotOrigin + m_dirRot * delta;
}

void Update () {


        if (m_isPosShaking)
        {
            if (m_delayPos <= 0)
            {
                UpdatePosState();
            }
            else
            {
                // The delay counts down in unscaled time. When it runs out, the start time is
                // reset so the wave begins at t = 0.
                m_delayPos -= Time.unscaledDeltaTime;
                if (m_delayPos <= 0)
                    m_posStartTime = Time.timeSinceLevelLoad;
            }
        }

        if (m_isRotShaking)
        {
            if (m_delayRot <= 0)
            {
                UpdateRotState();
            }
            else
            {
                m_delayRot -= Time.unscaledDeltaTime;
                if (m_delayRot <= 0)
                    m_rotStartTime = Time.timeSinceLevelLoad;
            }
        }
}

public void Stop()
{
    m_isPosShaking = false;
    m_isRotShaking = false;
    CameraManager.singleton.camera.transform.localPosition = m_posOrigin;
    CameraManager.singleton.camera.transform.localEulerAngles = m_rotOrigin;
}

private Vector3 m_posOrigin;
private float m_aPos, m_kPos, m_fPos;
private Vector3 m_dirPos;
private float m_tHmaxPos;
private float m_delayPos;
private bool m_isPosShaking;
private float m_posStartTime;
private int m_posSign;

private Vector3 m_rotOrigin;
private float m_aRot, m_kRot, m_fRot;
private Vector3 m_dirRot;
private float m_tHmaxRot;
private float m_delayRot;
private bool m_isRotShaking;
private float m_rotStartTime;

private int m_rotSign;

}
