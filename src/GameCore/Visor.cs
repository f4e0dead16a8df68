/*
 * Turns one touch drag step into rotation amounts X and Y. Drag speed in inches per second is
 * compared with GlobalConfigs.RotateThreshold, and high gain applies only within RotateHighTime
 * seconds after StartSliding. StartSliding must run when a drag begins, or the high-speed window
 * is not measured from that drag.
 */
using UnityEngine;

namespace GameCore
{
    internal class Visor
    {
        public float X;
        public float Y;

        public void StartSliding()
        {
            slideBeginStartup = Time.time;
        }

        public void EndSliding()
        {
            slideBeginStartup = float.MaxValue;
        }

        public void AdaptiveAcceleration(MyTouch touch)
        {
            Vector2 deltaDpi = touch.deltaPosition;
            // Dividing pixels by deltaTime*dpi gives inches per second. For example, 48 px in 0.02
            // s at 96 dpi is 48/1.92 = 25.
            float touchDeltaTime = Time.deltaTime * Dpi;
            float xMan = Mathf.Abs(deltaDpi.x / touchDeltaTime);
            float yMan = Mathf.Abs(deltaDpi.y / touchDeltaTime);

            X = CalcRotateSpeed(xMan, GlobalConfigs.RotateSpeedX, slideBeginStartup)
                * touch.deltaPosition.x / Dpi;

            // Negated, so an upward drag (positive y) yields a negative Y.
            Y = -(CalcRotateSpeed(yMan, GlobalConfigs.RotateSpeedY, slideBeginStartup)
                * touch.deltaPosition.y) / Dpi;
        }

        private static float CalcRotateSpeed(float fAbs, float baseValue, float beginTime)
        {
            return fAbs >= GlobalConfigs.RotateThreshold
            && Time.time <= beginTime + GlobalConfigs.RotateHighTime
                       ? GlobalConfigs.RotateHighSpeed + baseValue * GlobalConfigs.RotateHighRatio
                       : GlobalConfigs.RotateLowSpeed + baseValue * GlobalConfigs.RotateLowRatio;
        }

        private float Dpi
        {
            get
            {
                if (m_dpi < 0)
                {
                    // Read once; ScreenUtil uses 96 on devices whose Screen.dpi is 0.
                    m_dpi = ScreenUtil.GetDpi();
                }

                return m_dpi;
            }
        }

        /// <summary>
        /// -1 marks the DPI as not yet read; float.MaxValue marks that no slide has started.
        /// </summary>
        private float m_dpi = -1.0f, slideBeginStartup = float.MaxValue;
    }
}
