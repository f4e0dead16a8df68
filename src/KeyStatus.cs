/*
 * Named on/off flags held in a dictionary. Flags are set by string key and read back with a
 * default of false.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyStatus
{
    private Dictionary<string, bool> m_KeyDict = new Dictionary<string, bool>();

    public void SetStatus(string strType, bool bValue)
    {
        if (!m_KeyDict.ContainsKey(strType))
        {
            m_KeyDict.Add(strType, bValue);
        }
        else
        {
            m_KeyDict[strType] = bValue;
        }
    }

    public bool GetStatus(string strType)
    {
        if (!m_KeyDict.ContainsKey(strType))
        {
            // Reading an unknown key stores false for it, so a read can also add the key.
            m_KeyDict.Add(strType, false);
        }
        return m_KeyDict[strType];
    }
}
