using System;
using UnityEngine;

/// <summary>
/// An async operation and the callback Driver runs once it is done.
/// </summary>
public class AsyncTask
{
    public AsyncOperation callBackAO;
    public Action callBack;

    public AsyncTask(AsyncOperation async, Action callBack)
    {
        this.callBackAO = async;
        this.callBack = callBack;
    }
}
