/*
 * Holds item and buff data records, and turns an expiry timestamp into a packed float of the days,
 * hours and minutes left from now.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class ItemInfo
{
    //ID
    public int ID;
    public int cnt;
    public float day;

    public static float TimeLimitToTime(uint timeLimit)
    {
        System.DateTime nowtime = TimeUtil.GetNowTime();
        System.DateTime expiretime = TimeUtil.GetTime(timeLimit);

        System.TimeSpan ts = expiretime - nowtime;
        float res = 0;
		// Packs the span as days.hhmm, so 3 days 5 hours 7 minutes gives 3.0507; an expiry already
		// past gives negative parts.
		res = ts.Days + ts.Hours * 0.01f + ts.Minutes * 0.0001f;
        return res;
    }



}
public class BuffInfo : ItemInfo
{
    //名字
    public string buff_name;
    public string icon;
}
