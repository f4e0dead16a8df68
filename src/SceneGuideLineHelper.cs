using System;
using UnityEngine;

/// <summary>
/// The line the death camera draws from the dead hero to the killer. UpdateForLogic draws it for a
/// death, Clear takes it away and runs the finish callback, if one is set.
/// </summary>
public class SceneGuideLineHelper
{
    private GameObject m_line;

    private Action m_onFinish;

    public void UpdateForLogic(BattleCore.DeadPlayerData data)
    {
        if (data == null || data.killer == null)
        {
            Clear();
            return;
        }
        if (m_line == null)
        {
            m_line = new GameObject("SceneGuideLine");
            m_line.AddComponent<LineRenderer>();
        }
        LineRenderer line = m_line.GetComponent<LineRenderer>();
        line.SetPosition(0, data.pos);
        line.SetPosition(1, data.killerPos);
        m_line.SetActive(true);
    }

    public void SetFinishCallBack(Action onFinish)
    {
        m_onFinish = onFinish;
    }

    public void Clear()
    {
        if (m_line != null)
        {
            UnityEngine.Object.Destroy(m_line);
            m_line = null;
        }
        Action onFinish = m_onFinish;
        m_onFinish = null;
        if (onFinish != null)
        {
            onFinish();
        }
    }
}
