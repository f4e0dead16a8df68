/*
 * Shows a countdown to an absolute end timestamp, refreshing once a second through Unity's Invoke
 * scheduling. beginCount resets the cached values and starts the ticks. Each updateTime call
 * measures remaining seconds against TimeUtil.GetNowTimeStamp and shows either an
 * hours-and-minutes label or separate minute and second labels. Once time runs out it stops
 * ticking and calls the callback given to setEndCallback.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using UnityEngine.EventSystems;

public class CountDownTimer : MonoBehaviour
{
    private Text txt_min;
    private Text txt_sec;
    private Text txt_hour;

    private Action endCallback = null;

    private int endTime = 0;

    private int preMin = -1;
    private int preSec = -1;
    private int preHour = -1;

    /// <summary>
    /// The children num_min, num_sec and num_hour must exist under this object, or GetComponent is
    /// called on null.
    /// </summary>
    void Awake()
    {
        txt_min = transform.Find("num_min").GetComponent<Text>();
        txt_sec = transform.Find("num_sec").GetComponent<Text>();

        txt_hour = transform.Find("num_hour").GetComponent<Text>();
    }

    public void beginCount(int endTime)
    {
        this.endTime = endTime;

        // -1 never matches a computed value, so the first tick after a restart always writes every
        // label.
        preMin = -1;
        preSec = -1;
        preHour = -1;

        CancelInvoke("updateTime");
        InvokeRepeating("updateTime", 0.0f, 1.0f);
        // Fills the labels at once instead of waiting for the first scheduled tick.
        updateTime();
    }

    private void updateTime()
    {
        int nowTime = endTime - TimeUtil.GetNowTimeStamp();
        // At exactly zero the timer still shows 0 and 0; the callback fires on the following tick,
        // when the remainder turns negative.
        if (nowTime < 0)
        { // 结束了
            CancelInvoke("updateTime");
            if (endCallback != null)
                endCallback();
        }
        else if (nowTime >= 3600)
        { // 3600秒以上，显示[小时][分钟]
            txt_min.gameObject.SetActive(false);
            txt_sec.gameObject.SetActive(false);
            txt_hour.gameObject.SetActive(true);

            int hour = nowTime / 3600;
            // For 3725 seconds: hour 1, min floor(125 / 60.0) = 2, giving "1 Hours 2 Minutes".
            int min = Mathf.FloorToInt((nowTime % 3600) / 60.0f);
            if (preHour != hour || preMin != min)
            {
                txt_hour.text = string.Format("{0} Hours {1} Minutes", hour, min);
            }
            preHour = hour;
            preMin = min;
        }
        else
        { // 3600秒以下，显示[分钟]：[秒钟]
            txt_min.gameObject.SetActive(true);
            txt_sec.gameObject.SetActive(true);
            txt_hour.gameObject.SetActive(false);

            int min = nowTime / 60;
            int sec = nowTime % 60;
            if (preMin != min) txt_min.text = "" + min;
            if (preSec != sec) txt_sec.text = "" + sec;
            preMin = min;
            preSec = sec;
        }
    }

    static string unit_hr = " hr";
    static string unit_min = " min ";
    static string unit_sec = " sec";

    public void setEndCallback(Action callback)
    {
        this.endCallback = callback;
    }
}
