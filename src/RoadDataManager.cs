/*
 * Builds paths from the scene's car points and maps an occupation progress between 0 and 1 onto a
 * position and heading along them. Construction registers the singleton, builds a waypoint list
 * and a cumulative-distance list per target id, and subscribes to occupy-point, scene-exit and
 * round start/play events. InitCar creates or moves the Car on round events, and Update ticks it
 * while the current point is a car point. Scene exit destroys the car and unhooks everything.
 * GetMoveTargetPoint does the progress-to-position lookup, and GetRoutePoint adds a heading
 * sampled slightly ahead.
 */
using UnityEngine;
using System.Collections.Generic;



public class RoadDataManager
{
    /// <summary>
    /// Holds the one live instance. Teardown clears it so the constructor can run again.
    /// </summary>
    public static RoadDataManager singleton = null;

    public Vector3 startPos = Vector3.zero;
    public Vector3 carForward = Vector3.zero;
    
    /// <summary>
    /// Keyed by targetId; each value is the point's own waypoint list. The matching
    /// dicWayPointsDistances entry has the same count and holds the path length from the first
    /// waypoint to each waypoint.
    /// </summary>
    public Dictionary<int, List<Vector3>> dicWayPoints;       // 载具1-N路点
    public Dictionary<int, List<float>> dicWayPointsDistances;
    public List<Vector3> wayPoints;
    public List<float> wayPointDistances;
    public int targetId;

    private int wayPointCount;                  // 路点总数

    private OwPlayModel m_owPlayModel;
    public Car m_car = null;

    public float roadMetersCount = 0;

    //车路线路点方法参数
    public Vector3 lastWayPoint;
    public Vector3 nextWayPoint;
    /// <summary>
    /// Lookahead as a fraction of the total path length, used to sample the heading; 0.01 is one
    /// percent of the path.
    /// </summary>
    private float prefetch = 0.01f; //提前路程
    private float m_occupyRate;
    private float m_metres;
    private float m_progress;
    private int m_p1;           //上一个路点
    private int m_p2;           //即将到达的路点
    
    public RoadDataManager()
    {
        // A second instance logs an error and skips Init, so singleton stays on the first
        // instance.
        if (singleton != null)
        {
            Logger.Error("RoadDataManager is a singleton!");
            return;
        }
        singleton = this;
        Init();
    }

    public void Init()
    {
        startPos = Vector3.zero;
        dicWayPoints = new Dictionary<int, List<Vector3>>();
        dicWayPointsDistances = new Dictionary<int, List<float>>();
        m_owPlayModel = Facade.Instance.GamePlayModel as OwPlayModel;
        wayPoints = new List<Vector3>();
        wayPointDistances = new List<float>();
        GameDispatcher.AddEventListener<int>(EventEnum.OCCUPY_POINT_CHANGE, _OnOccupyPointChange);
        GameDispatcher.AddEventListener(EventEnum.GAME_EXIT_BATTLE_SCENE, _OnBattleSceneExitTime);             //退出战斗释放内存
        _SetDicWayPoints();
        GameDispatcher.AddEventListener("game_battle_round_start", InitCar);
        GameDispatcher.AddEventListener("game_battle_round_play", InitCar);
    }

    public void Reset()
    {
        m_car = null;
    }

    public void InitCar()
    {
        if (m_car == null)
        {
            m_car = new Car();
            // Off a car point, the new car starts at startPos facing carForward. Otherwise it
            // starts at the current occupation progress. Init is skipped when that position is the
            // zero vector, which GetMoveTargetPoint returns for an unknown id.
            if (m_owPlayModel.GetCurPointType() != ADPointType.car)
            {
                m_car.Init(0, startPos, carForward, nextWayPoint);
                return;
            }
            RoutePoint routePoint = GetCurRoutePoint();            
            if (routePoint.position == Vector3.zero) return;
            m_car.Init(0, routePoint.position, routePoint.direction, nextWayPoint);
        }
        else
        {
            // Later calls move the existing car: back to its initial position and heading when off
            // a car point, otherwise to the progress on the play model's target id.
            if (m_owPlayModel.GetCurPointType() != ADPointType.car)
            {
                m_car.InitPos();
                m_car.InitForward();
                return;
            }
            // occupyRate is a percentage, so 40 becomes 0.4 of the path.
            RoutePoint routePoint = GetRoutePoint(m_owPlayModel.occupyRate / 100f, m_owPlayModel.targetId);
            if (routePoint.position == Vector3.zero) return;
            m_car.SetPos(routePoint.position);
            m_car.SetForward(routePoint.direction);
        }
    }

    public void Update()
    {
        if (m_owPlayModel.GetCurPointType() != ADPointType.car) return;
        if (m_car != null)
            m_car.Update();
    }

    private void _OnOccupyPointChange()
    {
        // Teardown: unhooks each handler that Init registered and clears singleton, so a new
        // manager can be constructed.
        GameDispatcher.RemoveEventListener<int>(EventEnum.OCCUPY_POINT_CHANGE, _OnOccupyPointChange);
        GameDispatcher.RemoveEventListener("game_battle_round_start", InitCar);
        GameDispatcher.RemoveEventListener(EventEnum.GAME_EXIT_BATTLE_SCENE, _OnBattleSceneExitTime);             //退出战斗释放内存
        GameDispatcher.RemoveEventListener("game_battle_round_play", InitCar);
        singleton = null;
    }

    void _OnBattleSceneExitTime()
    {
        if (m_car != null)
            m_car.Destory();
        _OnOccupyPointChange();
    }

    private Vector3 GetStartPos()
    {
        return startPos;
    }

    private Vector3 GetCarForward()
    {
        return carForward;
    }

    private void _SetDicWayPoints()
    {
        dicWayPoints.Clear();
        dicWayPointsDistances.Clear();
        foreach (PointData data in global::졶.SceneManager.singleton.m_pointList)
        {
            PointData targetPoint = data;
            if (targetPoint == null || targetPoint.pointType != ADPointType.car) //Can't drive.
            {
                Logger.Error("targetPoint not car!");
                continue;
            }
            // Example: waypoints (0,0,0), (3,0,4), (3,0,10) give distances [0, 5, 11]. Each
            // segment adds its length, and the total is appended after the loop, so both lists end
            // up with equal counts.
            float m_dist = 0f;
            List<float> wayPointsDistances = new List<float>();
            // Only the first car point fills startPos and carForward, since later points see a
            // non-zero startPos. carForward is the first segment and is not normalised.
            if (startPos == Vector3.zero)
            {
                startPos = targetPoint.wayPoint[0];
                carForward = targetPoint.wayPoint[1] - targetPoint.wayPoint[0];
            }
            // Dictionary.Add throws on a duplicate targetId.
            dicWayPoints.Add(data.targetId, data.wayPoint);
            wayPointCount = data.wayPoint.Count;
            for (int i = 0; i < data.wayPoint.Count; i++)
            {
                if (i + 1 < wayPointCount)
                {
                    Vector3 curWayPoint = data.wayPoint[i % wayPointCount];
                    Vector3 toWayPoint = data.wayPoint[(i + 1) % wayPointCount];
                    Vector3 q1 = curWayPoint;
                    Vector3 q2 = toWayPoint;
                    wayPointsDistances.Add(m_dist);
                    m_dist += (q1 - q2).magnitude;
                }
            }
            wayPointsDistances.Add(m_dist);
            dicWayPointsDistances.Add(data.targetId, wayPointsDistances);
        }
    }

    private void _OnOccupyPointChange(int newTargetId)
    {
        targetId = newTargetId;
        // targetId is 1-based: point n is m_pointList[n − 1]. An id past the end of the list is
        // ignored, keeping the previous route.
        if (global::졶.SceneManager.singleton == null || global::졶.SceneManager.singleton.m_pointList == null || global::졶.SceneManager.singleton.m_pointList.Count <= targetId - 1) return;
        PointData targetPoint = global::졶.SceneManager.singleton.m_pointList[targetId - 1];
        if (targetPoint == null || targetPoint.pointType != ADPointType.car) //Can't drive.
        {
            Logger.Error("targetPoint not car!");
            return;
        }
        float m_dist = 0f;
        wayPointDistances.Clear();
        startPos = targetPoint.wayPoint[0];
        carForward = targetPoint.wayPoint[1] - targetPoint.wayPoint[0];
        // wayPoints refers to the point's own list, not a copy. The distances are rebuilt as in
        // _SetDicWayPoints, and roadMetersCount is zeroed until the next GetMoveTargetPoint
        // recomputes it.
        wayPoints = targetPoint.wayPoint;
        wayPointCount = wayPoints.Count;
        for (int i = 0; i < wayPoints.Count; i++)
        {
            if (i + 1 < wayPointCount)
            {
                Vector3 curWayPoint = wayPoints[i % wayPointCount];
                Vector3 toWayPoint = wayPoints[(i + 1) % wayPointCount];
                Vector3 q1 = curWayPoint;
                Vector3 q2 = toWayPoint;
                wayPointDistances.Add(m_dist);
                m_dist += (q1 - q2).magnitude;
            }
        }
        wayPointDistances.Add(m_dist);
        roadMetersCount = 0;
    }

    public RoutePoint GetCurRoutePoint()
    {
        return GetRoutePoint(m_owPlayModel.occupyRate / 100f);
    }

    // 传入要求的进度比例，返回该点当前位置点和前进方向，接近终点经过路段会自动获取下一点坐标 对应目标点
    public RoutePoint GetRoutePoint(float dist)
    {
        // Progress above 1 is clamped. pos is read on the field targetId, while the in-path
        // lookahead passes 0, which GetMoveTargetPoint resolves to the play model's targetId.
        dist = Mathf.Min(dist, 1f);
        Vector3 pos = GetMoveTargetPoint(dist, targetId);
        Vector3 dest;
        if (dist + prefetch > 1)
        {
            if (global::졶.SceneManager.singleton.m_pointDic.ContainsKey(targetId + 1))
            {
                dest = GetMoveTargetPoint(dist + prefetch - 1, targetId + 1);
            }
            else
            {
                dest = dicWayPoints[targetId][dicWayPoints[targetId].Count - 1];
            }
        }
        else
        {
            dest = GetMoveTargetPoint(dist + prefetch, 0);
        }
        var dir = dest - pos;
        float speedRate = _GetOccupySpeedRate();
        return new RoutePoint(pos, dir.normalized, speedRate);
    }
    // 传入要求的进度比例，返回该点当前位置点和前进方向，接近终点经过路段会自动获取下一点坐标 对应带入目标点
    public RoutePoint GetRoutePoint(float dist, int tId)
    {
        dist = Mathf.Min(dist, 1f);
        Vector3 pos = GetMoveTargetPoint(dist, tId);
        Vector3 dest;
        // Near the end, the lookahead overflows onto the next target's path if the scene has id
        // tId+1; for example, dist 0.995 reads that path at 0.005. Otherwise dest is this path's
        // last waypoint. At dist 1 that equals pos, and the direction normalises to zero.
        if (dist + prefetch > 1)
        {
            if (global::졶.SceneManager.singleton.m_pointDic.ContainsKey(tId + 1))
            {
                dest = GetMoveTargetPoint(dist + prefetch - 1, tId + 1);
            }
            else
            {
                dest = dicWayPoints[tId][dicWayPoints[tId].Count - 1];
            }
        }
        else
        {
            dest = GetMoveTargetPoint(dist + prefetch, tId);
        }
        var dir = dest - pos;
        float speedRate = _GetOccupySpeedRate();
        return new RoutePoint(pos, dir.normalized, speedRate);
    }

    /// <summary>
    /// Speed rate by attacking-team count: 1 gives 1.5, 2 gives 1.75, 3 to 5 give 2, and anything
    /// else gives 1.5.
    /// </summary>
    float _GetOccupySpeedRate()
    {
        switch (m_owPlayModel.atackTeamNum)
        {
            case 1:
                return 1.5f;
            case 2:
                return 1.75f;
            case 3:
                return 2f;
            case 4:
                return 2f;
            case 5:
                return 2f;
        }
        return 1.5f;
    }

    // 传入比例，返回占领点坐标
    public Vector3 GetMoveTargetPoint(float rate, int w_targetId = 0)
    {
        int p1;
        if (w_targetId == 0)
        {
            w_targetId = m_owPlayModel.targetId;
        }
        // Exact 0 and 1 return the end waypoints directly. This matters for 1 because Mathf.Repeat
        // below would wrap the full length back to 0. Other rates outside 0..1 wrap around the
        // path.
        if (rate == 1 && dicWayPoints.ContainsKey(w_targetId) && dicWayPoints[w_targetId] != null)
        {
            return dicWayPoints[w_targetId][dicWayPoints[w_targetId].Count - 1];
        }
        if (rate == 0 && dicWayPoints.ContainsKey(w_targetId) && dicWayPoints[w_targetId] != null)
        {
            return dicWayPoints[w_targetId][0];
        }
        if (dicWayPointsDistances.ContainsKey(w_targetId) && dicWayPointsDistances[w_targetId] != null)
        {
            roadMetersCount = dicWayPointsDistances[w_targetId][dicWayPointsDistances[w_targetId].Count - 1];
        }
        m_metres = rate * (roadMetersCount);
        m_metres = Mathf.Repeat(m_metres, roadMetersCount);

        int lastWayPoints = dicWayPoints.ContainsKey(w_targetId) && dicWayPoints[w_targetId] != null ? dicWayPoints[w_targetId].Count : 0;
        // A missing id logs an error and returns Vector3.zero, which InitCar treats as no route.
        if (!dicWayPoints.ContainsKey(w_targetId))
        {
            Logger.Error(string.Format(" dicWayPoints rate = {0} , w_targetId = {1} , m_dist = {2}, roadMetersCount = {3}", rate, w_targetId, m_metres, roadMetersCount));
            return Vector3.zero;
        }
        if (!dicWayPointsDistances.ContainsKey(w_targetId))
        {
            Logger.Error(string.Format(" dicWayPointsDistances rate = {0} , w_targetId = {1} , m_dist = {2}, roadMetersCount = {3}", rate, w_targetId, m_metres, roadMetersCount));
            return Vector3.zero;
        }
        // A linear scan finds the first waypoint whose cumulative distance is not below m_metres;
        // the segment runs from the waypoint before it to that one. Example with distances [0, 5,
        // 11] and rate 0.5: m_metres is 5.5, so the scan stops at index 2 and the segment is 1→2.
        // InverseLerp(5, 11, 5.5) ≈ 0.083 then places the point just past waypoint 1.
        for (p1 = 0; dicWayPointsDistances[w_targetId][p1] < m_metres;++p1){}
        m_p1 = p1 - 1;
        m_p2 = p1;
        // Indices past the end fall back to the last segment.
        if (m_p2 >= dicWayPoints[w_targetId].Count || m_p1 >= dicWayPoints[w_targetId].Count)
        {
            Logger.Error(string.Format("  p2n = {0} , p1n = {1} , dicWayPoints[w_targetId].Count = {2}, w_targetId = {3}", m_p2, m_p1, dicWayPoints[w_targetId].Count, w_targetId));
            m_p1 = dicWayPoints[w_targetId].Count - 2;
            m_p2 = dicWayPoints[w_targetId].Count - 1;
        }
        m_progress = Mathf.InverseLerp(dicWayPointsDistances[w_targetId][m_p1], dicWayPointsDistances[w_targetId][m_p2], m_metres);
        // lastWayPoint and nextWayPoint are left set as side effects; InitCar passes nextWayPoint
        // to Car.Init.
        lastWayPoint = dicWayPoints[w_targetId][m_p1];
        nextWayPoint = dicWayPoints[w_targetId][m_p2];
        return Vector3.Lerp(lastWayPoint, nextWayPoint, m_progress);
    }


    float CalculateHighRate(Vector3 pos)
    {
        return 0;
    }
}

/// <summary>
/// Result of a route lookup: a position, a unit heading (zero at the path end) and the speed rate.
/// </summary>
public struct RoutePoint
{
    public Vector3 position;
    public Vector3 direction;
    public float speed;
    public RoutePoint(Vector3 position, Vector3 direction, float speed)
    {
        this.position = position;
        this.direction = direction;
        this.speed = speed;
    }
}
