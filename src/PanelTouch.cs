/*
 * Simulates up to three touches from the mouse and keyboard. Holding the left mouse button
 * together with number key 1, 2 or 3 starts touch slot 0, 1 or 2 at the mouse position. Each
 * Update then moves the touch with the mouse, marks it Stationary while it does not move, and ends
 * it when its key is released with the mouse up. GetTouchs returns the live slots as MyTouch, a
 * touch-like type that SetTouch can also fill from a real Unity Touch.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyTouch
{
    /// <summary>
    /// 通知 更改量 通知上个touch的偏移。当前touch的偏移=（当前点击位置坐标-上个点击位置坐标）
    /// </summary>
    public Vector2 deltaPosition;
    /// <summary>
    /// 通知 具体时间点 开始触摸，phase不等于0的时候。
    /// </summary>
    public float changedTime;
    /// <summary>
    /// 通知 Touch对象的唯一标识。引用处理多个touch或者鼠标输入的时候。
    /// </summary>
    public int fingerId;
    /// <summary>
    /// 通知 当前的touch进行到那种状态。Began、Moved、Ended和Canceled。
    /// </summary>
    public TouchPhase phase;
    /// <summary>
    /// 通知 当前点击的位置
    /// </summary>
    public Vector2 position;
    /// <summary>
    /// 通知 点击次数 1，2，3.....
    /// </summary>
    public int tapCount;

    public void SetTouch(Touch touch)
    {
        this.deltaPosition = touch.deltaPosition;
        // changedTime is set back by the touch's own deltaTime, so the deltaTime property reports
        // the time since the last change.
        this.changedTime = Time.realtimeSinceStartup - touch.deltaTime;
        this.fingerId = touch.fingerId;
        this.phase = touch.phase;
        this.position = touch.position;
        this.tapCount = touch.tapCount;
    }

    public float deltaTime
    {
        get
        {
            return Time.realtimeSinceStartup - changedTime;
        }
    }
}

public class PanelTouch : MonoBehaviour
{
    const int MAX_COUNT = 3;
    private List<MyTouch> m_touchList = new List<MyTouch>(MAX_COUNT);
    private bool[] isDown = new bool[MAX_COUNT];
 
	void Awake () 
    {
        // Fills three null slots so Update can assign each slot by its key number.
        for (int i = 0; i < MAX_COUNT; i++) 
        {
            m_touchList.Add(null);
        }
	}
	
	void Update () 
    {
        bool isMouseDown = Input.GetKey(KeyCode.Mouse0);
        for (int i = 0; i < MAX_COUNT; i++) 
        {
            //检查这个位置的touch是否死亡
            MyTouch touch = m_touchList[i];
            // An Ended touch stays in the list until the next Update removes it here.
            if (touch != null && touch.phase == TouchPhase.Ended) 
            {
                touch = null;
                m_touchList[i] = null;
            }

            //先初始化Mouse-down touch
            bool isdown = Input.GetKey(KeyCode.Alpha1 + i);
            if (touch == null)
            {
                if (isMouseDown && isdown)
                {
                    touch = new MyTouch();
                    touch.fingerId = i + 100; //以此来注明是mouse造成的key
                    touch.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    touch.changedTime = Time.realtimeSinceStartup;
                    touch.tapCount = 1;
                    touch.phase = TouchPhase.Began;
                    m_touchList[i] = touch;
                }
            }
            else
            {
                //touch 松开
                if (!isdown && Input.GetKeyUp(KeyCode.Alpha1 + i))
                {
                    touch.deltaPosition = Vector2.zero;
                    touch.changedTime = Time.realtimeSinceStartup;
                    // Releasing the key while the mouse is still held leaves the touch Stationary
                    // instead of ending it.
                    touch.phase = isMouseDown ? TouchPhase.Stationary : TouchPhase.Ended;
                }
                else
                {
                    Vector2 pos;
                    if (isMouseDown && isdown != false)
                    {
                        pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    }else
                    {
                        pos = touch.position;
                    }
                    // The delta is measured from last frame's position. With the key or the mouse
                    // up, the position is held, which gives a zero delta and Stationary.
                    touch.deltaPosition = pos - touch.position;
                    touch.position = pos;
                    if (touch.deltaPosition == Vector2.zero)
                    {
                        touch.phase = TouchPhase.Stationary;
                    }else
                    {
                        touch.phase = TouchPhase.Moved;
                        touch.changedTime = Time.realtimeSinceStartup;
                    }
                }
            }
        }
	}

    List<MyTouch> list = new List<MyTouch>();
    /// <summary>
    /// 得到当前touch列表
    /// </summary>
    /// <returns></returns>
    public List<MyTouch> GetTouchs()
    {
        // The same list is cleared and refilled on every call, so a result from an earlier call
        // changes too.
        list.Clear();
        for (int i = 0; i < MAX_COUNT; i++) 
        {
            MyTouch touch = m_touchList[i];
            if (touch != null) 
            {
                list.Add(touch);
            }
        }
        return list;
    }
}
