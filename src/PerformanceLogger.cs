using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Measures the frame rate once a second while started, hands each value to its callbacks,
/// keeps the last log lines (up to the count given) and writes the current state to
/// performance.log on request.
/// </summary>
public class PerformanceLogger
{
    private readonly int m_maxLines;
    private readonly Queue<string> m_lines = new Queue<string>();
    private readonly List<Action<float>> m_callBacks = new List<Action<float>>();
    private readonly string m_filePath;
    private string m_status = "";
    private bool m_running;
    private int m_frames;
    private float m_sampleStart;
    private float m_fps;

    public PerformanceLogger(int maxLines)
    {
        m_maxLines = maxLines;
        m_filePath = Path.Combine(Application.persistentDataPath, "performance.log");
    }

    public float Fps
    {
        get { return m_fps; }
    }

    /// <summary>
    /// A log callback: keeps the line, dropping the oldest past the count.
    /// </summary>
    public void Log(string condition, string stackTrace, LogType type)
    {
        m_lines.Enqueue(type + ": " + condition);
        while (m_lines.Count > m_maxLines)
        {
            m_lines.Dequeue();
        }
    }

    public void AddCallBack(Action<float> callBack)
    {
        if (callBack != null)
        {
            m_callBacks.Add(callBack);
        }
    }

    /// <summary>
    /// Names what the game is doing from now on; later records carry it.
    /// </summary>
    public void LogStart(string status)
    {
        m_status = status;
        Log(status, "", LogType.Log);
    }

    /// <summary>
    /// (Re)starts measuring from this frame.
    /// </summary>
    public void Start()
    {
        m_running = true;
        m_frames = 0;
        m_sampleStart = Time.realtimeSinceStartup;
    }

    public IEnumerator UpdatePerformance()
    {
        while (Driver.isRunning)
        {
            yield return null;
            if (!m_running)
            {
                continue;
            }
            m_frames++;
            float elapsed = Time.realtimeSinceStartup - m_sampleStart;
            if (elapsed >= 1f)
            {
                m_fps = m_frames / elapsed;
                m_frames = 0;
                m_sampleStart = Time.realtimeSinceStartup;
                for (int i = 0; i < m_callBacks.Count; i++)
                {
                    m_callBacks[i](m_fps);
                }
            }
        }
    }

    /// <summary>
    /// Appends the status and the last frame rate to performance.log.
    /// </summary>
    public void SaveCurrentPerformance()
    {
        try
        {
            File.AppendAllText(m_filePath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} fps:{2:F1}\n", DateTime.Now, m_status, m_fps));
        }
        catch (IOException e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    public void Close()
    {
        m_running = false;
        SaveCurrentPerformance();
    }
}
