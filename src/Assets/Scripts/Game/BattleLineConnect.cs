/*
 * Keeps a stretched line object anchored at a follow target and aimed along a direction each
 * frame, then hides it once a time limit runs out. PostionUpdate supplies the far endpoint and
 * restarts the timer. Update then recomputes the direction, keeps the endpoint distance, stretches
 * the z scale to that length and reports the endpoint through PositionUpdate with true. In isFV
 * mode the direction comes from the GetRay callback; otherwise it runs from a slot object placed
 * behind, under the same parent, toward the target. At expiry the object is deactivated,
 * PositionUpdate gets false and StopCallBack runs.
 */
using UnityEngine;
using System;
namespace Assets.Scripts.Game
{
    class BattleLineConnect : MonoBehaviour
    {
        public float maxAliveTime = 3;
        public Transform followTarget;  //跟随目标
        /// <summary>
        /// Index 0 is the start, placed at the follow target; index 1 is the far end. Update keeps
        /// the distance between them as the line length.
        /// </summary>
        Vector3[] mRayOforigin_end = new Vector3[2];
        public float m_currentWidth = 1f;
        Vector3 defaultScale = new Vector3(0, 13, 0.01f);
        private LineRenderer mLineRenderer;
        private float mStartTime;
        private bool loaded;
        private GameObject mEffect;
        private GameObject mEffect1;
        private Transform mSlotTran;//用于跟摄像机位置之间的距离
        private Ray mRay;
        public Func<Ray> GetRay;
        public Action<Vector3, bool> PositionUpdate;//位置信息,当前线的激活状态发生了改变
        public bool isFV;
        void Start()
        {
            if (followTarget == null)
            {
                followTarget = transform.parent;
            }
            // Start of the lifetime window that Update compares against maxAliveTime;
            // PostionUpdate restamps it.
            mStartTime = Time.timeSinceLevelLoad;
            // The slot sits at local (0,0,-1) under this object's parent. The non-isFV direction
            // is measured from it to the follow target, so it points the way the parent faces.
            var temp = new GameObject();
            temp.name = "m_slot_back";
            mSlotTran = temp.transform;
            mSlotTran.SetParent(transform.parent);
            mSlotTran.localPosition = new Vector3(0, 0, -1);
            mRay = default(Ray);
        }

        void Update()
        {
            // A local copy of the field, read once for this frame.
            bool isFV = this.isFV;
            if (followTarget && followTarget.gameObject.activeInHierarchy)
            {
                //配合扇形指示器使用，跟随菲亚要躲避的方向
                Vector3 v;
                if (isFV)
                {
                    Logger.Log(string.Format("<color=#2EC827>【菲亚大招】isfv......</color>"));
                    mRayOforigin_end[0] = followTarget.position;
                    // GetRay must be assigned whenever isFV is set. The aim point lies 16 units
                    // along the ray, and the direction from the start to that point is normalized.
                    var ray = GetRay();//获取射线,决定方向
                    Vector3 mRayOforigin = ray.origin + ray.direction * 16;
                    v = mRayOforigin - mRayOforigin_end[0];
                    v.Normalize();
                }
                else
                {
                    mRayOforigin_end[0] = followTarget.position;
                    // This direction is not normalized, so its length multiplies the kept line
                    // length on the next step.
                    v = mRayOforigin_end[0] - mSlotTran.position;
                    Logger.Log(string.Format("<color=#2EC827>【菲亚大招】第三人称......</color>"));
                }
                // The new end is start + v × the old start-to-end distance. For example, endpoints
                // 10 apart with a unit v put the end 10 units along v; a v of length 2 would make
                // it 20.
                mRayOforigin_end[1] = mRayOforigin_end[0] + v * Vector3.Magnitude(mRayOforigin_end[1] - mRayOforigin_end[0]);
                //设置位置和角度
                transform.position = mRayOforigin_end[0];
                // Z scale is the line length divided by 30, so a 15-unit line gets a z scale of
                // 0.5.
                float scaleZ = Vector3.Magnitude(mRayOforigin_end[1] - mRayOforigin_end[0]) / 30;
                Logger.Log(string.Format("<color=#2EC827>【菲亚大招】scaleZ:{0}......</color>", scaleZ));
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, scaleZ);
                transform.LookAt(mRayOforigin_end[1]);
                //检测碰撞结果
                if (PositionUpdate != null)
                {
                    PositionUpdate(mRayOforigin_end[1], true);
                }

            }
            // Once more than maxAliveTime seconds have passed since the last restamp, the line is
            // turned off and listeners get the last endpoint with false.
            if (Time.timeSinceLevelLoad - mStartTime > maxAliveTime)//持续3秒就关闭
            {
                transform.gameObject.TrySetActive(false);
                loaded = false;
                if (PositionUpdate != null)//检测碰撞结果
                {
                    PositionUpdate(mRayOforigin_end[1], false);
                }
                if (StopCallBack != null)
                {
                    StopCallBack();
                }

            }
        }

        /// <summary>
        /// Sets the far endpoint, restarts the lifetime timer, runs Update at once when a line
        /// renderer is held, then activates the object and marks it loaded.
        /// </summary>
        public void PostionUpdate(Vector3 destPos)
        {
            mRayOforigin_end[1] = destPos;
            mStartTime = Time.timeSinceLevelLoad;
            if (mLineRenderer != null)
            {
                Update();
            }
            transform.gameObject.TrySetActive(true);
            loaded = true;
        }

        /// <summary>
        /// A width of zero counts as 1, and an unchanged width returns early. Only x and y scale
        /// change, so the z length set by Update stays.
        /// </summary>
        public void SetLaserWidth(float widthScale)
        {

            if (widthScale == 0f)
            {
                widthScale = 1f;
            }
            if (m_currentWidth == widthScale)
                return;
            m_currentWidth = widthScale;
            transform.localScale = new Vector3(widthScale, widthScale, transform.localScale.z);
            if (mLineRenderer != null)
                mLineRenderer.SetWidth(widthScale, widthScale);
        }

        public bool IsLoaded()
        {
            return loaded;
        }
        public Action StopCallBack;

    }
}
