/*
 * Counts elapsed game time after Play. Once lifeTime seconds pass, it calls the registered
 * callback with this GameObject and the effect name; the object is not destroyed here, only the
 * count stops.
 */
using System;
using UnityEngine;

public class EffectPlugin_Timeout : MonoBehaviour
{
    public float lifeTime = 2;

    private Action<UnityEngine.GameObject, string> timeoutCallBack;
    private string effectName;
    private float timer;
    private bool isRunning;
    public void Reset()
    {
        isRunning = false;
    }

    public float tickTime
    {
        get
        {
            return timer;
        }
    }
    public void Play()
    {
        isRunning = true;
        timer = 0;
        enabled = true;
    }

    public void Stop()
    {
        isRunning = false;
        enabled = false;
    }

    public void SetTimeoutCallBack(Action<UnityEngine.GameObject, string> callBack, string effectID = "")
    {
        timeoutCallBack = callBack;
        effectName = effectID;
        // Registration leaves the component disabled, so Update doesn't run until Play.
        enabled = false;
    }

    private void Destroy()
    {
        if (timeoutCallBack != null)
        {
            timeoutCallBack(gameObject, effectName);
        }
        isRunning = false;
    }

    void Update()
    {
        // A lifeTime of 0 turns the timeout off. The timer uses scaled deltaTime, so setting
        // Time.timeScale to 0 pauses it.
        if (isRunning && lifeTime != 0)
        {
            timer += Time.deltaTime;
            if (timer >= lifeTime)
            {
                Destroy();
            }
        }
    }
}
