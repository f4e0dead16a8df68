/*
 * Moves a GameObject in a straight line toward a target point over a given time. Get fetches or
 * attaches the component, a MoveTo overload computes per-axis velocities from the current
 * position, and Update steps the position each frame until any moving axis reaches or passes its
 * target, then fires the finish callback once. Disabling the component cancels the move.
 */
using UnityEngine;

public static partial class Util
{
    public class MoveToUtil : MonoBehaviour
    {
        Transform trans;
        bool isMoveTo;
        System.Action onFinish;
        float tmpX;
        float tmpY;
        float tmpZ;
        float speedX;
        float speedY;
        float speedZ;

        void Awake()
        {
            trans = transform;
        }

        void OnDisable()
        {
            isMoveTo = false;
        }

        public static MoveToUtil Get(GameObject target)
        {
            if (target == null)
                return null;

            MoveToUtil move = target.GetComponent<MoveToUtil>();
            if (move == null)
            {
                move = target.AddComponent<MoveToUtil>();
            }

            return move;
        }

        public void MoveTo(float time, float x, float y, float z, System.Action onFinish = null)
        {
            this.tmpX = x;
            this.tmpY = y;
            this.tmpZ = z;
            this.onFinish = onFinish;

            Vector3 pos = trans.position;

            // With zero or negative time the velocity equals the whole offset, so the move takes
            // about one second; e.g. from x=2 to x=5 gives speedX=3 per second.
            if (time <= 0)
            {
                this.speedX = x - pos.x;
                this.speedY = y - pos.y;
                this.speedZ = z - pos.z;
            }
            else
            {
                this.speedX = (x - pos.x) / time;
                this.speedY = (y - pos.y) / time;
                this.speedZ = (z - pos.z) / time;
            }

            // A target equal to the current position leaves isMoveTo false, so onFinish is never
            // called.
            if (speedX == 0 && speedY == 0 && speedZ == 0)
            {
                isMoveTo = false;
            }
            else
            {
                isMoveTo = true;
            }
        }

        public void MoveTo(float time, float x, float z, System.Action onFinish = null)
        {
            this.tmpX = x;
            // With tmpY at float.MaxValue and speedY at 0, the Y axis never ends the move and
            // GetDiffValue returns zero for it, so this component leaves the height unchanged.
            this.tmpY = float.MaxValue;
            this.tmpZ = z;
            this.onFinish = onFinish;

            Vector3 pos = trans.position;

            if (time <= 0)
            {
                this.speedX = x - pos.x;
                this.speedY = 0;
                this.speedZ = z - pos.z;
            }
            else
            {
                this.speedX = (x - pos.x) / time;
                this.speedY = 0;
                this.speedZ = (z - pos.z) / time;
            }

            if (speedX == 0 && speedZ == 0)
            {
                isMoveTo = false;
            }
            else
            {
                isMoveTo = true;
            }
        }

        /// <summary>
        /// Clamps a per-frame step so it lands exactly on dst instead of overshooting; e.g. src
        /// 4.9, dst 5, step 0.3 becomes 0.1. A step that starts past dst is returned unchanged.
        /// </summary>
        private float GetDiffValue(float speedToMove, float src, float dst)
        {
            if (speedToMove > 0)
            {
                if (src <= dst && src + speedToMove >= dst)
                {
                    speedToMove = dst - src;
                }
            }
            else if (speedToMove < 0)
            {
                if (src >= dst && src + speedToMove <= dst)
                {
                    speedToMove = dst - src;
                }
            }

            return speedToMove;
        }

        void Update()
        {
            if (!isMoveTo)
                return;

            Vector3 pos = trans.position;
                        
            // The move ends on the first frame where any axis with nonzero speed is at or past its
            // target; the check runs before stepping, so finishing comes one frame after the final
            // step.
            if (speedX > 0 && pos.x >= tmpX || speedX < 0 && pos.x <= tmpX ||
                speedY > 0 && pos.y >= tmpY || speedY < 0 && pos.y <= tmpY ||
                speedZ > 0 && pos.z >= tmpZ || speedZ < 0 && pos.z <= tmpZ)
            {
                isMoveTo = false;
                if (onFinish != null)
                {
                    onFinish();
                }
                return;
            }

            float diffX = GetDiffValue(speedX * Time.smoothDeltaTime, pos.x, tmpX);
            float diffY = GetDiffValue(speedY * Time.smoothDeltaTime, pos.y, tmpY);
            float diffZ = GetDiffValue(speedZ * Time.smoothDeltaTime, pos.z, tmpZ);
            Vector3 delta = new Vector3(diffX, diffY, diffZ);
            trans.position = pos + delta;
        }
    }
}
