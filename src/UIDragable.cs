/*
 * Lets a UI element be dragged inside its parent rectangle and, while selected, scaled with a
 * two-finger pinch. Start looks up the parent and hooks up the pointer-down and drag handlers.
 * Pointer-down stores the element's position and the pointer point in parent-local space. Each
 * drag moves the element by the pointer's offset from that start, then clamps it inside the
 * parent. Update turns changes in pinch spread into a scale step held in delta; LateUpdate adds
 * that step to each axis within the min and max scale, then resets delta to zero every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using 졶;

public class UIDragable : MonoBehaviour
{
  private RectTransform parentRect;
  private Vector3 startLocalPos;
  private Vector2 startPointerPos;

  /// <summary>
  /// Bounds for each scale axis during a pinch; they can also be changed through minLocalScale and
  /// maxLocalScale.
  /// </summary>
  private float m_minLocalScale = 0.2f;
  private float m_maxLocalScale = 2.0f;

  // 需求: 把屏幕点击的地方记录下来,然后再记录一个相对于Image的偏移值,加上这个偏移值就能跟随进动.


  // Use this for initialization
  void Start()
  {
    parentRect = base.gameObject.transform.parent as RectTransform;
    졶.젱.Get(base.gameObject).졶(OnPointerDown);
    졶.졥.Get(base.gameObject).정(OnDrag);
  }

  public void OnPointerDown(GameObject target, PointerEventData eventData)
  {
    PointerEventData eventData1 = eventData;
    this.startLocalPos = base.gameObject.transform.localPosition;
    // The press point is stored in the parent's local space, the same space as localPosition, so
    // later drags can add plain offsets.
    RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRect, eventData1.position, eventData1.pressEventCamera, out startPointerPos);
  }

  public void OnDrag(GameObject target, PointerEventData data)
  {
    // With more than one touch, dragging is skipped so that a pinch does not also move the
    // element.
    if (Input.touches.Length > 1)  // 检查触屏手指的数量. 如果多于一个,就是多点触控,就不进行拖动
      return;

    PointerEventData eventData = data;
    if (eventData.pointerDrag == null)
      return;

    Vector2 vector2;
    RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRect, eventData.position, eventData.pressEventCamera, out vector2);
    // For example, a press at (10,20) and a current pointer at (40,5) give an offset of (30,-15),
    // which is added to the start position.
    Vector3 vector3 = (Vector3)(vector2 - startPointerPos);
    base.gameObject.transform.localPosition = startLocalPos + vector3;

    this.ClampToParent();
  }

  void ClampToParent()
  {
    RectTransform trans = base.gameObject.transform as RectTransform;
    Vector3 rectpos = trans.localPosition;


    // Half extents times the current scale keep the whole scaled element inside the parent. For
    // example, a width of 200 at scale 0.5 gives a half width of 50.
    float wid = trans.rect.width / 2 * trans.localScale.x;  // 这个是基于scale的.
    float hig = trans.rect.height / 2 * trans.localScale.x;
    Vector2 size = new Vector2(wid, hig);

    // The allowed range for the centre is the parent rect shrunk by those half extents on every
    // side.
    Vector3 minPos = parentRect.rect.min + size;
    Vector3 maxPos = parentRect.rect.max - size;

    rectpos.x = Mathf.Clamp(rectpos.x, minPos.x, maxPos.x);
    rectpos.y = Mathf.Clamp(rectpos.y, minPos.y, maxPos.y);

    trans.localPosition = rectpos;
  }

  // Update is called once per frame
  void Update()
  {
    // The pinch is tracked only while selected is true; that flag is set from outside this class.
    if (selected)
    {
      if (Input.touches.Length > 1)
      {
        Touch touch = Input.GetTouch(0);
        Touch touch2 = Input.GetTouch(1);

        if (touch_in_me)
        {
          Logger.Log("XXXXXXXXXX  touch in me XXXXXXXXXXX");

          if (touch.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
          {
            // Compares the finger distance now with the distance from the previous frame. A
            // growing spread adds 0.01 to delta; a shrinking or equal spread subtracts 0.01.
            if (judge_to_large_process(lastPos1, lastPos2, touch.position, touch2.position))
            {
              Logger.Log("XXXXXXXXXX make to large XXXXXXXXXXX");
              delta += 0.01f;
            }
            else
            {
              Logger.Log("XXXXXXXXXX make to small XXXXXXXXXXX");
              delta -= 0.01f;
            }
          }

          // Positions are saved on every pinch frame, even when neither finger moved. On the first
          // pinch frame, the comparison uses positions from the last pinch, or zero.
          lastPos1 = touch.position;
          lastPos2 = touch2.position;
        }
      }
    }
  }

  bool touch_in_me = false;
  Vector2 lastPos1;
  Vector2 lastPos2;

  public bool selected
  {
    get { return touch_in_me; }
    set { this.touch_in_me = value; }
  }

  void LateUpdate()
  {
    if (Input.touchCount > 1)
    {
      Touch touch = Input.GetTouch(0);
      Touch touch2 = Input.GetTouch(1);

      if (touch_in_me)
      {
        Transform pt = base.gameObject.transform;

        Vector3 v3 = pt.localScale;

        // Each axis gets delta added and is clamped to [minLocalScale, maxLocalScale]. For
        // example, an x of 1.99 plus 0.01 gives 2.0, and a further step stays at 2.0.
        float factor = v3.x + delta;

        if (factor > maxLocalScale)
        {
          factor = maxLocalScale;
        }
        else if (factor < minLocalScale)
        {
          factor = minLocalScale;
        }

        v3.x = factor;

        factor = v3.y + delta;

        if (factor > maxLocalScale)
        {
          factor = maxLocalScale;
        }
        else if (factor < minLocalScale)
        {
          factor = minLocalScale;
        }

        v3.y = factor;

        factor = v3.z + delta;

        if (factor > maxLocalScale)
        {
          factor = maxLocalScale;
        }
        else if (factor < minLocalScale)
        {
          factor = minLocalScale;
        }

        v3.z = factor;

        pt.localScale = v3;
        string log = string.Format("XXXXXXXXXX change localScale delta:{0} XXXXXXXXXXX", this.delta);
        Logger.Log(log);
      }
    }

    // Cleared every frame whether or not it was applied, so steps never build up across frames.
    delta = 0;
  }
  private float delta;

  /**
   * 判断两个点是不是都在范围内
   */
  bool judgeBothPointsInRect(Vector2 pt1, Vector2 pt2)
  {
    // True only when both screen points fall inside this element as seen through the main camera.
    if (RectTransformUtility.RectangleContainsScreenPoint(transform as RectTransform, pt1, Camera.main) &&
      RectTransformUtility.RectangleContainsScreenPoint(transform as RectTransform, pt2, Camera.main))
    {
      return true;
    }

    return false;
  }

  bool judgeFingerPos(Vector2 _fingerPos)
  {

    // Treats the world position as the centre and sizeDelta as the size of the rect that the point
    // is tested against.
    RectTransform trans = transform as RectTransform;

    //转化坐标系

    Vector2 conversionPos = (Vector2)trans.transform.position - trans.sizeDelta / 2;
    //实例化一个Rect

    //①把图片坐标当做Rect的左下角

    //②晓得图片宽高

    //③实例化并返回一个与自己相同的Rect
    Rect currRect = new Rect(conversionPos.x, conversionPos.y, trans.sizeDelta.x, trans.sizeDelta.y);
    //判断触摸坐标是否在Rect内    

    if (currRect.Contains(_fingerPos))
    {
      return true;
    }

    return false;
  }


  bool judge_to_large_process(Vector2 last1, Vector2 last2, Vector2 cur1, Vector2 cur2)
  {
    // The spread counts as growing only when the current finger distance is strictly larger than
    // the last one.
    float lastLen = Vector2.Distance(last1, last2);
    float curLen = Vector2.Distance(cur1, cur2);

    if (curLen > lastLen)
    {
      return true;
    }

    return false;
  }

  public float minLocalScale
  {
    get { return m_minLocalScale; }
    set { this.m_minLocalScale = value; }
  }

  public float maxLocalScale
  {
    get { return m_maxLocalScale; }
    set { m_maxLocalScale = value; }
  }

}
