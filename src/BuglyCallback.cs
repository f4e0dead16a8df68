/*
 * Abstract handler for an application log message with its stack trace and LogType.
 */
using System;
using UnityEngine;
using IntPtr = System.IntPtr;

public abstract class BuglyCallback {
    public abstract void OnApplicationLogCallbackHandler(string condition, string stackTrace, LogType type);
}
