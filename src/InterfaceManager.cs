/*
 * Groups IManager instances and passes each lifecycle call to them in registration order, while
 * being an IManager itself, so it can be driven like any single manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InterfaceManager : IManager
{
    private List<IManager> m_managerList = new List<IManager>();

    #region IManager 成员

    /// <summary>
    /// 注册管理器，重复注册时报错
    /// </summary>
    /// <param name="manager"></param>
    public void Register(IManager manager)
    {
        if (manager == null)
        {
            return;
        }

        // Duplicates are logged and ignored, so each manager is updated at most once per call.
        if (m_managerList.Contains(manager))
        {
            Logger.Error("IManager add reduplicated!");
            return;
        }

        m_managerList.Add(manager);
    }

    /// <summary>
    /// 注销管理器
    /// </summary>
    public void UnRegister(IManager manager)
    {
        m_managerList.Remove(manager);
    }

    public void Update()
    {
        for (int i = 0; i < m_managerList.Count; i++)
        {
            m_managerList[i].Update();
        }
    }

    public void Release()
    {
        for (int i = 0; i < m_managerList.Count; i++)
        {
            m_managerList[i].Release();
        }

        // The list is emptied, so later Update and Reset calls do nothing until managers are
        // registered again.
        m_managerList.Clear();
    }

    public void Reset()
    {
        for (int i = 0; i < m_managerList.Count; i++)
        {
            m_managerList[i].Reset();
        }
    }

    #endregion
}
