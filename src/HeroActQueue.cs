/*
 * Turns fight messages from the network into timed playback steps for one hero and keeps those
 * steps in order. HeroActParam.ReadNet copies one message, sets a type code and turns packed short
 * coordinates and angles into floats. Enqueue then fills a pooled HeroTweenData from it, gives it
 * a tweenTime and inserts it by its time index. When a move arrives, each fire step queued since
 * the previous move gets a share of the move's tween time in proportion to the distance between
 * their positions. Dequeue hands out steps from the head and records the last dequeued move
 * position, which later Enqueue calls use as the start of that distance path.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 队列的数据，构造需要的参数
/// </summary>
partial struct HeroActParam
{
    /// <summary>
    /// Type code set by ReadNet and tested by HeroActQueue: 1 move, 2 fire, 3 reload, 4 weapon
    /// motion, 5 cancel skill, 6 switch weapon, 7 add motion, 8 delete motion.
    /// </summary>
    public int type;
    public Vector3 pos;
    /// <summary>
    /// Ordering key for Enqueue. Moves carry their message time here; every other type gets -1,
    /// which makes Enqueue append the step without sorting.
    /// </summary>
    public int index;
    public MoveActionState moveState;
    public float pitch;
    public float yaw;
    public Vector3 camRot;

    public toc_fight_move moveAct;
    public toc_fight_fire fireAct;
    public toc_fight_switch_weapon switchWeaponAct;
    public toc_fight_reload reloadAct;
    public toc_fight_weapon_motion motionAct;
    public toc_fight_cancel_skill cancelSkillAct;
    public toc_fight_add_motion addMotionAct;
    public toc_fight_del_motion delMotionAct;

    /// <summary>
    /// Set to true by the reload, weapon motion, add motion, delete motion and cancel skill
    /// overloads. The move, fire and switch weapon overloads leave it as it was, which is false on
    /// a new struct.
    /// </summary>
    public bool noTween;
    /// <summary>
    /// Set by the caller. When true, Enqueue uses the AI tween time from the game settings instead
    /// of the normal tween time.
    /// </summary>
    public bool aiNTween;

    public void ReadNet(toc_fight_move actData)
    {
        moveAct = actData;
        type = 1;
        pos = ReadPos(actData.pos);
        camRot = GameDefine.GameConst.INVALID_POSITION;
        // Angles arrive as shorts in steps of 0.02, so 4500 becomes 90.0.
        yaw = actData.angleY * 0.02f;
        pitch = actData.anglePitch * 0.02f;
        index = actData.time;
        moveState = (MoveActionState)actData.moveState;
    }

    public void ReadNet(toc_fight_fire actData)
    {
        // Fire keeps its own position and camera rotation. Index -1 makes Enqueue append it, and
        // type 2 makes later moves retime it.
        fireAct = actData;
        type = 2;
        pos = ReadPos(actData.firePos);
        camRot = ReadRotation(actData.cameraRot);
        pitch = 4399;
        yaw = 4399;
        index = -1;
        moveState = MoveActionState.None;
    }

    public void ReadNet(toc_fight_switch_weapon actData)
    {
        // Switch weapon has no position or rotation, so both get the invalid-position marker.
        // Unlike the overloads below, it does not set noTween.
        switchWeaponAct = actData;
        type = 6;
        pos = GameDefine.GameConst.INVALID_POSITION;
        camRot = GameDefine.GameConst.INVALID_POSITION;
        pitch = 4399;
        yaw = 4399;
        index = -1;
        moveState = MoveActionState.None;
    }

    public void ReadNet(toc_fight_reload actData)
    {
        reloadAct = actData;
        noTween = true;
        type = 3;
        pos = GameDefine.GameConst.INVALID_POSITION;
        camRot = GameDefine.GameConst.INVALID_POSITION;
        pitch = 4399;
        yaw = 4399;
        index = -1;
        moveState = MoveActionState.None;
    }

    public void ReadNet(toc_fight_weapon_motion actData)
    {
        motionAct = actData;
        noTween = true;
        type = 4;
        pos = GameDefine.GameConst.INVALID_POSITION;
        camRot = GameDefine.GameConst.INVALID_POSITION;
        pitch = 4399;
        yaw = 4399;
        index = -1;
        moveState = MoveActionState.None;
    }

    public void ReadNet(toc_fight_add_motion actData)
    {
        addMotionAct = actData;
        noTween = true;
        type = 7;
        pos = GameDefine.GameConst.INVALID_POSITION;
        camRot = GameDefine.GameConst.INVALID_POSITION;
        pitch = 4399;
        yaw = 4399;
        index = -1;
        moveState = MoveActionState.None;
    }

    public void ReadNet(toc_fight_del_motion actData)
    {
        delMotionAct = actData;
        noTween = true;
        type = 8;
        pos = GameDefine.GameConst.INVALID_POSITION;
        camRot = GameDefine.GameConst.INVALID_POSITION;
        pitch = 4399;
        yaw = 4399;
        index = -1;
        moveState = MoveActionState.None;
    }

    public void ReadNet(toc_fight_cancel_skill actData)
    {
        cancelSkillAct = actData;
        noTween = true;
        type = 5;
        pos = GameDefine.GameConst.INVALID_POSITION;
        camRot = GameDefine.GameConst.INVALID_POSITION;
        pitch = 4399;
        yaw = 4399;
        index = -1;
        moveState = MoveActionState.None;
    }

    public static Vector3 ReadPos(short[] posInt)
    {
        // Positions arrive in hundredths, so {1234, -50, 7} becomes (12.34, -0.5, 0.07). The array
        // needs at least three elements.
        return new Vector3(posInt[0] * 0.01f, posInt[1] * 0.01f, posInt[2] * 0.01f);
    }
    /// <summary>
    /// An array with fewer than two elements gives a zero rotation. Only x and y are read, each
    /// divided by 50, so 4500 becomes 90.
    /// </summary>
    private Vector3 ReadRotation(short[] rotInt)
    {
        Vector3 rot = new Vector3();
        if (rotInt.Length >= 2)
        {
            rot.x = rotInt[0] / 50.0f;
            rot.y = rotInt[1] / 50.0f;
        }
        return rot;
    }
}

/// <summary>
/// Holds one hero's playback steps in index order. m_MoveCount counts the type 1 steps in the list:
/// Enqueue and Dequeue adjust it, and Clear, also used by DequeueLastPos, resets it.
/// </summary>
public class HeroActQueue
{
    /// <summary>
    /// 初始化缓存数量
    /// </summary>
    private const int INIT_CACHE_COUNT = 20;

    /// <summary>
    /// 当前队列中move的个数
    /// </summary>
    private int m_MoveCount;

    /// <summary>
    /// 队列中最后一个有效的pos
    /// </summary>
    private Vector3 m_LastDequeuePos = GameDefine.GameConst.INVALID_POSITION;

    /// <summary>
    /// Ring position in cacheQueue of the next object Alloc tries. It wraps to 0 at the end of the
    /// list.
    /// </summary>
    private int cache = 0;

    /// <summary>
    /// 可用的HeroTweenData缓存队列
    /// </summary>
    private List<HeroTweenData> cacheQueue;
    /// <summary>
    /// 当前队列中的HeroTweenData
    /// </summary>
    private List<HeroTweenData> m_ActQueue = new List<HeroTweenData>();

    /// <summary>
    /// Position of the last dequeued step that is not noTween. Dequeue measures a held step's
    /// distance from this point.
    /// </summary>
    private Vector3 m_lastMoveMent;

    public HeroActQueue()
    {
        m_MoveCount = 0;
        cacheQueue = new List<HeroTweenData>(INIT_CACHE_COUNT);
        for (int i = 0; i < INIT_CACHE_COUNT; ++i)
        {
            cacheQueue.Add(new HeroTweenData());
        }
    }

    /// <summary>
    /// 获取可用的HeroTweenData
    /// </summary>
    private HeroTweenData Alloc()
    {
        // The pool is a ring that starts at 20. An object still queued is not reused: a new one is
        // put into the ring in its place, so the ring grows when more than 20 are held.
        HeroTweenData ret = cacheQueue[cache];
        if (m_ActQueue.Contains(ret))
        {
            ret = new HeroTweenData();
            cacheQueue.Insert(cache, ret);
        }
        ++cache;
        if (cache >= cacheQueue.Count)
        {
            cache = 0;
        }
        // Objects come back into use once they leave m_ActQueue. A HeroTweenData that has been
        // dequeued can therefore be refilled by a later Enqueue.
        return ret;
    }
    /// <summary>
    /// 将actData解析放入队列中
    /// </summary>
    internal HeroTweenData Enqueue(HeroActParam actData)
    {
        HeroTweenData ret = this.Alloc();
        ret.fill(actData);
        // A move with no entries queued after the newest move keeps this full time. All non-move
        // types get -1 further down.
        float tweenTime = actData.aiNTween ? SGlobalConfig.gameSetting.AITweenTime : SGlobalConfig.gameSetting.TweenTime;
        if (ret.type == 1)// 移动行为
        {
            ret.tweenTime = tweenTime;
            // 找到最后一个移动
            int lastMoveIndex = 0;
            // lastMoveIndex ends at the slot just after the newest queued move, or at 0 when no
            // move is queued. The entries from it onward are those queued since that move.
            for (int i = m_ActQueue.Count - 1; i >= 0; --i)
            {
                if (m_ActQueue[i].type == 1)
                {
                    lastMoveIndex = i + 1;
                    break;
                }
            }

            //非第一条移动数据
            if (m_ActQueue.Count != 0 && lastMoveIndex <= m_ActQueue.Count - 1)
            {
                if (ret.moveState == MoveActionState.Jump)
                {
                    // A jump sets tweenTime -2 on every entry queued since the last move and keeps
                    // its own full tween time.
                    for (int i = lastMoveIndex; i < m_ActQueue.Count; ++i)
                    {
                        m_ActQueue[i].tweenTime = -2;
                    }
                }
                else
                {
                    // The path starts at the last dequeued move position. Until a move has been
                    // dequeued, it falls back to the first entry after the last queued move and
                    // logs an error.
                    Vector3 lastMovePos = (m_LastDequeuePos != GameDefine.GameConst.INVALID_POSITION) ? m_LastDequeuePos : m_ActQueue[lastMoveIndex].pos;
                    if (m_LastDequeuePos == GameDefine.GameConst.INVALID_POSITION)
                    {
                        Logger.Error("Fuck m_lastDequeueMovePos not init");
                    }
                    Vector3 workVec = lastMovePos;
                    float totalDis = 0.0f;

                    // totalDis is the path length from the start through each queued fire position
                    // to the new move. Example: start (0,0,0), one fire at (3,0,0) and a move at
                    // (3,4,0) give 3 + 4 = 7.
                    for (int i = lastMoveIndex; i < m_ActQueue.Count; ++i)
                    {
                        if (m_ActQueue[i].type == 2)
                        {
                            totalDis += (m_ActQueue[i].pos - workVec).magnitude;
                            workVec = m_ActQueue[i].pos;
                        }
                    }

                    totalDis += (ret.pos - workVec).magnitude;
                    workVec = lastMovePos;
                    // One frame's smoothDeltaTime is taken off the tween time before it is split.
                    float realTime = tweenTime - UnityEngine.Time.smoothDeltaTime;
                    float fireTotalTime = 0.0f;
                    for (int i = lastMoveIndex; i < m_ActQueue.Count; ++i)
                    {
                        if (m_ActQueue[i].type == 2)
                        {
                            // A zero-length path gives the fire steps zero time, so the division
                            // below never runs with a zero divisor.
                            if (totalDis == 0.0f)
                            {
                                m_ActQueue[i].tweenTime = 0.0f;
                            }
                            else
                            {
                                // Each fire step gets its leg's share of the path. With a tween
                                // time of 0.2, a frame time of 0.02 and the numbers above,
                                // realTime is 0.18; the fire gets 0.18 × 3 / 7 ≈ 0.077 and the
                                // move keeps about 0.103.
                                m_ActQueue[i].tweenTime = realTime * (m_ActQueue[i].pos - workVec).magnitude / totalDis;
                            }

                            fireTotalTime += m_ActQueue[i].tweenTime;
                            workVec = m_ActQueue[i].pos;
                        }
                    }
                    ret.tweenTime = realTime - fireTotalTime;

                    float dis = (ret.pos - workVec).sqrMagnitude;
                    // If the fire steps used up all the time while the move still has distance to
                    // cover, the move's time is raised to 0. A non-positive time with zero
                    // distance is kept.
                    if (ret.tweenTime <= 0 && dis > 0.0f)
                    {
                        ret.tweenTime = 0;
                    }
                }
            }
        }
        else  // 其他行为
        {
            ret.tweenTime = -1;
        }
        // 排序入列
        if (actData.index == -1)
        {
            // Steps with index -1 are appended after every queued entry, whatever their indexes.
            m_ActQueue.Add(ret);
        }
        else
        {
            int insertPos = -1;
            // An indexed step goes before the first indexed entry with a larger index, skipping
            // entries with -1. Equal indexes go after the existing entry. Example: indexes 5, -1,
            // 9 plus a new 7 give 5, -1, 7, 9.
            for (int i = 0; i < m_ActQueue.Count; ++i)
            {
                if (m_ActQueue[i].index != -1)
                {
                    if (ret.index < m_ActQueue[i].index)
                    {
                        insertPos = i;
                        break;
                    }
                }
            }
            if (insertPos == -1)
            {
                m_ActQueue.Add(ret);
            }
            else
            {
                m_ActQueue.Insert(insertPos, ret);
            }
        }

        // 更新计数
        if (ret.type == 1)
        {
            m_MoveCount++;
        }
        return ret;
    }
    /// <summary>
    /// 获取并移除队列的头元素
    /// </summary>
    public HeroTweenData Dequeue()
    {
        if (m_ActQueue.Count == 0) 
        {
            return null;
        }
        HeroTweenData ret = m_ActQueue[0];
        // A head that is not noTween and still has tweenTime -1 is held: null is returned and
        // nothing is removed. This lasts while its position is more than √0.1 ≈ 0.32 from the last
        // played position. A move enqueued behind it can give it a share of time or -2, which lets
        // it through.
        if (!ret.noTween && ret.tweenTime == -1.0f)
        {
            // 移动距离过小就不做插值了
            if ((ret.pos - m_lastMoveMent).sqrMagnitude > 0.1f)
            {
                return null;
            }
            // A step this close is played at once with zero tween time.
            ret.tweenTime = 0.0f;
        }

        m_ActQueue.RemoveAt(0);

        if (ret.type == 1)
        {
            // Becomes the start of the distance path the next move Enqueue measures.
            m_LastDequeuePos = ret.pos;
            m_MoveCount--;
        }

        if (!ret.noTween)
        {
            m_lastMoveMent = ret.pos;
        }
        return ret;
    }

    /// <summary>
    /// Returns the newest queued step and drops all the others. The move counter is reset by Clear.
    /// </summary>
    public HeroTweenData DequeueLastPos()
    {
        if (m_ActQueue.Count == 0)
        {
            return null;
        }
        HeroTweenData ret = (m_ActQueue[m_ActQueue.Count - 1]);

        this.Clear();
        return ret;
    }

    public void SpeedUp(float factor)
    {
        for (int i = 0; i < m_ActQueue.Count; ++i)
        {
            // Only entries already queued get the factor; steps enqueued later keep their own
            // value.
            m_ActQueue[i].speedUpFactor = factor;
        }
    }

    /// <summary>
    /// 将当前队列清空
    /// </summary>
    public void Clear()
    {
        m_ActQueue.Clear();
        m_MoveCount = 0;
    }
    /// <summary>
    /// 获取当前队列中move的个数
    /// </summary>
    public int moveCount
    {
        get { return m_MoveCount; }
    }
    /// <summary>
    /// 获取队列当前的元素个数
    /// </summary>
    public int count
    {
        get { return m_ActQueue.Count; }
    }
}
