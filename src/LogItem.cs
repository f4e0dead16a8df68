/*
 * Holds recent Unity log messages in a static queue capped at logMaxCount. It also holds static
 * view flags and filter text that the log viewer in UIGmPanel reads and writes.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogItem
{
    public const int logMaxCount = 100;

    public static bool isOpen = false;
    public static bool isShow = false;
    public static bool isShowDetail = false;
    public static bool isRegis = false;
    public static bool isShowLogType = true;
    public static bool isShowWarningType = false;
    public static bool isShowErrorType = true;
    public static string filterText = "";
    public string content;
    public string statck;
    public LogType type;
    public static Vector2 scrollPos = new Vector2(0, 0);
    public static Queue<LogItem> logQueue = new Queue<LogItem>(logMaxCount);

    public static void HandleLog(string str, string stack, LogType type)
    {
        LogItem item = new LogItem();
        item.content = str;
        item.statck = stack;
        item.type = type;
        // The oldest entries are dropped first: with 100 already queued, one is removed before the
        // 101st is added.
        while (logQueue.Count >= logMaxCount)
        {
            logQueue.Dequeue();
        }
        logQueue.Enqueue(item);
    }
}
