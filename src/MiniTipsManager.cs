/*
 * Adds hover and long-press tooltips to a GameObject. Callers assign delegates that build a
 * MiniTipsData for the object. On hover or long press, the panel is shown at the pointer's world
 * position. On hover-out or release, it is hidden by passing null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 迷你弹框数据
/// </summary>
public class MiniTipsData
{
    /// <summary>
    /// 名字
    /// </summary>
    public string name;

    /// <summary>
    /// 描述
    /// </summary>
    public string dec;

    /// <summary>
    /// 额外属性参数
    /// </summary>
    public object[] props;
}

public class MiniTipsManager : MonoBehaviour
{
    public MiniTipsMsg miniTipsDataFunc;
    public MiniTipsMsg miniTipsLongPressedDataFunc;

    public void initEvent()
    {
        // Events are wired only by get, when it creates the component, so repeated get calls never
        // subscribe twice.
        UICustomUIEventListener.Get(gameObject).onHover += this.MiniTipsDataFunc;
        UICustomUIEventListener.Get(gameObject).onHoverOut += this.OnHoverOut;
        UILongPressedHandler.Get(gameObject).onPress += this.OnLongPressed;
    }
    private void MiniTipsDataFunc(GameObject go, PointerEventData eventData)
    {
        if (this.miniTipsDataFunc != null)
        {
            // Converts the pointer's screen position through the UI camera with z = 0.
            var wPos = UIManager.m_uiCamera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0));
            UIManager.ShowMiniTipPanel(miniTipsDataFunc(go), wPos);
        }
    }
    private void OnHoverOut(GameObject go, PointerEventData eventData)
    {
        // Hides the panel on every hover-out, whether or not a hover delegate is set.
        UIManager.ShowMiniTipPanel(null, Vector2.zero);
    }

    private void OnLongPressed(GameObject go, PointerEventData eventData, bool longPressed)
    {
        // Without a long-press delegate, neither the press nor its release does anything.
        if (miniTipsLongPressedDataFunc == null) return;
        if (longPressed == true)
        {
            var wPos = UIManager.m_uiCamera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0));
            UIManager.ShowMiniTipPanel(miniTipsLongPressedDataFunc(go), wPos);
        }
        else
        {
            UIManager.ShowMiniTipPanel(null, Vector2.zero);
        }
    }


    /// <summary>
    /// Returns the existing component, or adds one and wires its events.
    /// </summary>
    static public MiniTipsManager get(GameObject go) {
        var temp = go.GetComponent<MiniTipsManager>();
        if ( temp == null)
        {
            temp = go.AddComponent<MiniTipsManager>();
            temp.initEvent();
        }
        return temp; 
    }
    public delegate MiniTipsData MiniTipsMsg(GameObject go);
}
