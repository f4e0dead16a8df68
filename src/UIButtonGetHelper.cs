using UnityEngine;

/// <summary>
/// The click listener of a button object as the mall renders reach it: onClick adds a click
/// callback (UGUIClickHandler's), ClearEvent drops every callback the object holds.
/// </summary>
public class UIButtonGetHelper
{
    private UGUIClickHandler m_handler;

    public static UIButtonGetHelper Get(GameObject go)
    {
        return new UIButtonGetHelper { m_handler = UGUIClickHandler.Get(go) };
    }

    public void onClick(UGUIClickHandler.PointerEventCallback callBack)
    {
        m_handler.AddClick(callBack);
    }

    public void ClearEvent()
    {
        m_handler.RemoveAllHandlers();
    }
}
