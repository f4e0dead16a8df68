/*
 * Keeps a registry of handlers per string key and calls them when a message with that key is
 * dispatched. AddMsgHandler creates the dictionary and the per-key list lazily. RemoveMsgHandler
 * and Dispatch therefore treat a missing dictionary or key as nothing to do.
 */
using System;
using System.Collections.Generic;

public class BaseMsgProxy {

    public delegate void MsgHandler(CDict data);
    protected Dictionary<string, List<MsgHandler>> m_msgHandlerList;

    public BaseMsgProxy()
    {}

    public void Init()
    {

    }

    public void AddMsgHandler(string key, MsgHandler handler)
    {
        if (m_msgHandlerList == null)
        {
            m_msgHandlerList = new Dictionary<string, List<MsgHandler>>();
        }
        if (!m_msgHandlerList.ContainsKey(key))
        {
            List<MsgHandler> linkList = new List<MsgHandler>();
            m_msgHandlerList[key] = linkList;
        }
        List<MsgHandler> list = m_msgHandlerList[key];
        // Duplicates are skipped, so a handler added twice for one key runs once per dispatch.
        if (list.Contains(handler) == false)
        {
            list.Add(handler);
        }
    }

    public void RemoveMsgHandler(string key, MsgHandler handler)
    {
        if (m_msgHandlerList == null)
        {
            return;
        }

        if (m_msgHandlerList.ContainsKey(key))
        {
            List<MsgHandler> list = m_msgHandlerList[key];
            if (list.Contains(handler))
            {
                list.Remove(handler);
            }
        }
    }

    public void Dispatch(string key, CDict data)
    {
        if (m_msgHandlerList == null)
        {
            return;
        }

        if (m_msgHandlerList.ContainsKey(key))
        {
            List<MsgHandler> list = m_msgHandlerList[key];
            // Handlers run in the order they were added, and each receives the same data object.
            for (int i = 0; i < list.Count; i++)
            {
                list[i](data);
            }
        }
    }
}
