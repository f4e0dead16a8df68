/*
 * Keeps a bounded, time-limited column of UI GameObjects under a frame, placing each one in a
 * precomputed slot counted down from the top. Start creates the lists and computes one position
 * record per slot, so PushObj and the two property setters must run after it. PushObj appends an
 * entry and, when the column is full, first recycles the oldest entries from the front. Update
 * counts down every entry's stay time and removes that many entries from the front. Recycled
 * objects that carry an ItemRender go into a small pool keyed by type name, which
 * GetGameObjectRender draws from before instantiating a new copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 队列控件，用于承载最新的一批GameObject，比如屏幕顶部显示的提示消息
/// 自己管理对象生命周期 死掉以后会把GameObject放到自己对应的对象池中 等待外部获取
/// </summary>
public class UIQueueObj : MonoBehaviour
{
   
    /// <summary>
    /// GameObject节点面板
    /// </summary>
    private GameObject frameObj;
    /// <summary>
    /// 队列最大个数
    /// </summary>
    public int m_maxQueueSize = 5;
    /// <summary>
    /// GameObject在界面上停留时间 秒
    /// </summary>
    public int m_staySeconds = 3;
    /// <summary>
    /// 0 左对齐, 1 居中, 2 右对齐
    /// </summary>
    public int m_iLayout = 0;

    /// <summary>
    /// Live entries in push order; index i is always drawn in slot i of m_posRecordSet.
    /// </summary>
    private List<_StayTimeObj> m_stayTimeList = null;
    /// <summary>
    /// One placement record per slot, rebuilt whenever the size or the frame changes.
    /// </summary>
    private List<PosRecord> m_posRecordSet = null;

    /// <summary>
    /// Pools of reusable objects, keyed by the simple name of an ItemRender type.
    /// </summary>
    private Dictionary<string, Queue<GameObject>> objsPools = null;

    /// <summary>
    /// The pool dictionary is created here rather than in Start, so GetGameObjectRender works even
    /// before Start has run.
    /// </summary>
    public UIQueueObj()
    {
        objsPools = new Dictionary<string, Queue<GameObject>>();
    }

    /// <summary>
    /// Reuses a pooled object when the pool for T has one; otherwise it instantiates the prototype
    /// and adds a Canvas, which a reused object already has from when it was first made.
    /// </summary>
    public T GetGameObjectRender<T>(GameObject prototype) where T : ItemRender
    {
        Queue<GameObject> pool = null;
        // The key is typeof(T).Name, which matches render.GetType().Name in _recyleObj, so an
        // object only returns to a pool that a request for that same type name has already
        // created.
        objsPools.TryGetValue(typeof(T).Name, out pool);
        if (pool == null)
        {
            pool = new Queue<GameObject>();
            objsPools.Add(typeof(T).Name, pool);
        }

        GameObject go = null;

        if (pool.Count == 0)
        {
            go = UIHelper.Instantiate(prototype);
            go.AddComponent<Canvas>();
        }
        else
        {
            go = pool.Dequeue();
        }

        // _recyleObj only moves an object to the hide layer, so pooled objects normally stay
        // active; this covers ones that were turned off in the meantime.
        if (!go.activeSelf)
            go.TrySetActive(true);

        return go.AddMissingComponent<T>();
    }

    /// <summary>
    /// 界面一出来就初始化
    /// </summary>
    public void Start()
    {      
        // Update checks m_stayTimeList for null, but PushObj and the setters do not, so they
        // depend on these lists existing.
        m_stayTimeList = new List<_StayTimeObj>();
        m_posRecordSet = new List<PosRecord>();

        frameObj = base.gameObject;

        _initPosRecordData();
    }

    /// <summary>
    /// 初始化位置记录
    /// </summary>
    private void _initPosRecordData()
    {
        RectTransform frameSizeDelta = frameObj.GetComponent<RectTransform>();
        if (null == frameSizeDelta)
        {
            frameSizeDelta = frameObj.AddComponent<RectTransform>();
        }

        // Slots split the frame height evenly: with a height of 300 and 5 slots, eachYOffset is 60
        // and the slots sit at y = 0, -60, -120, -180 and -240 below the top anchor.
        float frameHight = frameSizeDelta.sizeDelta.y;
        float eachYOffset = frameHight / m_maxQueueSize;
        int outMaxQueueSize = 0;
        // When the size shrinks, surplus records are dropped from the end; records that remain are
        // reused and overwritten below.
        if (m_posRecordSet.Count > m_maxQueueSize)
        {
            //位置记录超出 m_maxQueueSize 那么只保留前 m_maxQueueSize 个
            outMaxQueueSize = m_posRecordSet.Count - m_maxQueueSize;
            m_posRecordSet.RemoveRange(m_posRecordSet.Count - outMaxQueueSize, outMaxQueueSize);
        }

        Vector2 anchorPos = new Vector2();
        Vector2 pivotPos = new Vector2();
        // Any m_iLayout other than 0, 1 or 2 leaves anchor and pivot at (0,0), the bottom-left
        // corner.
        if (m_iLayout == 0)
        {
            anchorPos.x = 0.0f;
            anchorPos.y = 1.0f;

            pivotPos.x = 0.0f;
            pivotPos.y = 1.0f;
        }
        else if (m_iLayout == 1)
        {
            anchorPos.x = 0.5f;
            anchorPos.y = 1.0f;

            pivotPos.x = 0.5f;
            pivotPos.y = 1.0f;
        }
        else if (m_iLayout == 2)
        {
            anchorPos.x = 1f;
            anchorPos.y = 1.0f;

            pivotPos.x = 1f;
            pivotPos.y = 1.0f;
        }

        int recordSize = m_posRecordSet.Count;

        for (int i = 0; i < m_maxQueueSize; ++i)
        {
            PosRecord posRecord = null;
            
            if (i < recordSize)
            {
                posRecord = m_posRecordSet[i];
            }
            else
            {
                posRecord = new PosRecord();
            }
           
            posRecord.anchorPos = anchorPos;
            posRecord.pivotPos = pivotPos;
            // Negative y moves each slot down from the top-anchored first slot.
            posRecord.anchorPos2 = new Vector2(0, -(i * eachYOffset));
            posRecord.m_scale = new Vector3(1, 1, 1);
           
            if (i >= recordSize)
            {
                m_posRecordSet.Add(posRecord);
            }
        }
    }

    /// <summary>
    /// 队列最大个数
    /// </summary>
    public int maxqueuesize
    {
        get
        {
            return m_maxQueueSize;
        }

        set
        {
            // Work is done only when the value actually changes.
            int maxQueueSize = m_maxQueueSize;
            m_maxQueueSize = value;

            if (maxQueueSize != m_maxQueueSize)
            {
                //计算位置记录
                _initPosRecordData();

                //重新计算位置
                if (m_stayTimeList.Count > m_maxQueueSize)
                {
                    // When more entries are live than the new capacity, the excess is recycled
                    // from the front; this overload then lays out every remaining entry.
                    MoveGameObj(m_stayTimeList.Count - m_maxQueueSize);
                }
                else
                {
                    MoveGameObj(false);
                }
            }
        }
    }

    /// <summary>
    /// 队列的framegameobj面板
    /// </summary>
    public GameObject framegameobject
    {
        set
        {
            // Always recomputes the slots from the new frame's height; the full relayout below
            // reparents every live entry onto it.
            frameObj = value;

            //计算位置记录
            _initPosRecordData();

            //重新计算位置
            if (m_stayTimeList.Count > m_maxQueueSize)
            {
                MoveGameObj(m_stayTimeList.Count - m_maxQueueSize);
            }
            else
            {
                MoveGameObj(false);
            }
        }
    }  

    /// <summary>
    /// 加入GameObject
    /// </summary>
    /// <returns></returns>
    public void PushObj(GameObject go)
    {      
        // When full, enough entries are recycled to free exactly one slot: with a size of 5 and 5
        // live entries, outSize is 1, the remaining four move up into slots 0 to 3, and the new
        // object goes into slot 4.
        if (m_stayTimeList.Count >= m_maxQueueSize)
        {          
            var outSize = m_stayTimeList.Count - m_maxQueueSize + 1;
           
            MoveGameObj(outSize);

            _StayTimeObj newObj = new _StayTimeObj();
            newObj.m_gameObj = go;
            newObj.m_leftTime = m_staySeconds;
            m_stayTimeList.Add(newObj);
            // Only the new last entry is placed, since the earlier entries already sit in their
            // slots.
            MoveGameObj(true);
        }
        else
        {
            _StayTimeObj newObj = new _StayTimeObj();
            newObj.m_gameObj = go;
            newObj.m_leftTime = m_staySeconds;
            m_stayTimeList.Add(newObj);
            MoveGameObj(true);
        }
    }

    public void PushTextInfo(string strInfo, Color textColor, int fontSize = 18)
    {
        //创建 GameObject
        GameObject info = new GameObject("Info");
        //创建一个text        
        Text textLabel = Util.CreateText(info.transform, new Vector2(-80, 0), fontSize, textColor, null);
        // The label overflows horizontally and is right-aligned, offset 80 units to the left of
        // the wrapper's origin.
        textLabel.horizontalOverflow = HorizontalWrapMode.Overflow;
        textLabel.alignment = TextAnchor.MiddleRight;
      
        textLabel.text = strInfo;

        PushObj(info);
    }
   
    /// <summary>
    /// 滚动数据，数据往上挤，超出的数据回收起来
    /// </summary>
    /// <returns></returns>
    private void MoveGameObj(int removeSize)
    {        
        // The Count check means a removeSize larger than the list simply empties it.
        for (; removeSize > 0; --removeSize)
        {
            if (m_stayTimeList.Count > 0)
            {
                // The entry is recycled before it is removed, because _recyleObj still reads its
                // fields.
                _recyleObj(m_stayTimeList[0]);
                m_stayTimeList.RemoveAt(0);
            }
        }
       
        MoveGameObj(false);
    }

    private void _recyleObj(_StayTimeObj item)
    {
        if (null == item || item.m_gameObj == null)
            return;

        // Moving the object to the hide layer, instead of deactivating it, hides it; MoveGameObj
        // restores the UI layer when the object is placed again.
        item.m_gameObj.layer = Constant.HideLayer;

        ItemRender render = item.m_gameObj.GetComponent<ItemRender>();
        if(render != null)
        { 
            Queue<GameObject> pool = null;
            objsPools.TryGetValue(render.GetType().Name, out pool);

            // Each pool is capped at 10 objects; beyond that, or when no pool exists for the type
            // name, the object is destroyed.
            if (pool != null && pool.Count < 10)
            {
                pool.Enqueue(item.m_gameObj);
            }
            else
            {
                GameObject.Destroy(item.m_gameObj);
            }
        }
        else
        {
            GameObject.Destroy(item.m_gameObj);
        }

        item.m_gameObj = null;
        item.m_leftTime = 0;
    }
  
    /// <summary>
    /// 移动显示GameObj
    /// </summary>
    /// <param name="bAllMove">false: 全部GameObject的位置重新计算，true: 只调整队列末尾的GameObject</param>
    private void MoveGameObj(bool bAllMove)
    {
        // Full relayout puts entry i into slot i. This needs at least as many slot records as live
        // entries, which the callers ensure by evicting down to the size first.
        if (!bAllMove)
        {
            for (int i = 0; i < m_stayTimeList.Count; ++i)
            {
                var item = m_stayTimeList[i];

                GameObject newGameObj = item.m_gameObj;
                newGameObj.layer = Constant.UILayer;
                if (!newGameObj.activeSelf)
                {
                    newGameObj.TrySetActive(true);
                }

                // Reparenting happens only when needed; position, anchors and scale are
                // overwritten from the record right after.
                if (newGameObj.transform.parent != frameObj.transform)
                {
                    newGameObj.transform.SetParent(frameObj.transform);
                }

                RectTransform rectObj = newGameObj.GetComponent<RectTransform>();
                if (rectObj == null)
                {
                    rectObj = newGameObj.AddComponent<RectTransform>();
                }

                PosRecord posRecord = m_posRecordSet[i];
                rectObj.anchorMin = posRecord.anchorPos;
                rectObj.anchorMax = posRecord.anchorPos;
                rectObj.pivot = posRecord.pivotPos;
                rectObj.anchoredPosition = posRecord.anchorPos2;
                rectObj.localScale = posRecord.m_scale;
            }
        }
        else
        {
            // Places only the newest entry, in the slot that matches its index, which is Count -
            // 1.
            var posIndex = m_stayTimeList.Count - 1;
            var newObjInfo = m_stayTimeList[m_stayTimeList.Count - 1];
            PosRecord posRecord = m_posRecordSet[posIndex];
            var newGameObj = newObjInfo.m_gameObj;

            newGameObj.layer = Constant.UILayer;
            if (!newGameObj.activeSelf)
            {
                newGameObj.TrySetActive(true);
            }

            if (newGameObj.transform.parent != frameObj.transform)
            {
                newGameObj.transform.SetParent(frameObj.transform);
            }

            RectTransform rectObj = newGameObj.AddMissingComponent<RectTransform>();
            rectObj.anchorMin = posRecord.anchorPos;
            rectObj.anchorMax = posRecord.anchorPos;
            // Pivot, position and scale are written only when they differ from the record.
            if (rectObj.pivot != posRecord.pivotPos)
                rectObj.pivot = posRecord.pivotPos;

            if (rectObj.anchoredPosition != posRecord.anchorPos2)
                rectObj.anchoredPosition = posRecord.anchorPos2;

            if (rectObj.localScale != posRecord.m_scale)
                rectObj.localScale = posRecord.m_scale;
        }
    }

    /// <summary>
    /// Every frame, all timers drop by deltaTime, and as many entries as have reached zero are
    /// recycled from the front of the list.
    /// </summary>
    private void Update()
    {
        int outSize = 0;
        if (m_stayTimeList != null)
        {
            foreach (var obj in m_stayTimeList)
            {
                obj.m_leftTime -= Time.deltaTime;
                if (obj.m_leftTime <= 0)
                {
                    ++outSize;
                }
            }

            if (outSize > 0)
            {
                MoveGameObj(outSize);
            }
        }
    } 

    /// <summary>
    /// One live entry: the object and its remaining stay time in seconds, which starts at
    /// m_staySeconds.
    /// </summary>
    private class _StayTimeObj
    {
        public GameObject m_gameObj;
        public float m_leftTime;
    }

    /// <summary>
    /// Placement for one slot: anchorPos feeds both anchorMin and anchorMax, so the item is
    /// anchored to a single point, and anchorPos2 becomes its anchoredPosition.
    /// </summary>
    private class PosRecord
    {
        public Vector2 anchorPos; //锚点位置
        public Vector2 pivotPos; //支撑点位置
        public Vector2 anchorPos2; //=pos
        public Vector2 pivotOffset; //localPos
        public Vector3 m_scale; 
    }
}
