/*
 * Converts a rotation drag into yaw and pitch increments. TouchBegan records the start position
 * and clears the outputs. Each TouchMove works out the pixel delta and scales the sensitivity by a
 * factor based on drag distance. It then smooths the delta through JoystickViewInterpolation and
 * maps it to degrees. RotateVelocity applies scope zoom and axis locking before storing YawAdd and
 * PitchAdd. The configuration values are static and are reloaded by every constructor, so all
 * instances share the latest values.
 */
using UnityEngine;

public class TouchRotationSmooth
{
    private bool m_bFirstMove = false;
    private Vector2 m_lastPosition;
    private Vector2 m_beginPosition;
    private JoystickViewInterpolation m_interPolation = null;
    private float m_fSensitivity = 0.7f;
    private float m_NoiseSinglex = 0.2f;
    private static float s_InitSpeed;    // 初速度阶段响应速度
    public float PitchAdd;
    public float YawAdd;
    private static float s_acc;
    private static float s_threshold;   // 初速度阶段变速度阈值
    private static float s_thresholdMaxSpeed;

    /// <summary>
    /// -1 means not yet read. If Screen.dpi is 0, the cached 0 is kept and selects the
    /// screen-fraction branch in TouchMove.
    /// </summary>
    private static float s_dpi = -1;

    public static float Dpi
    {
        get
        {
            if (s_dpi < 0)
            {
                s_dpi = Screen.dpi;
            }
            return s_dpi;
        }
    }

    //添加的修正参数
    public static float factor = 1f;

    public TouchRotationSmooth()
    {
        m_interPolation = new JoystickViewInterpolation();

        // The config integers are in hundredths, so 150 becomes 1.5.
        s_InitSpeed = ConfigMisc.GetInt("fight_aim_init_speed") / 100.0f;
        s_acc = ConfigMisc.GetInt("fight_aim_acc") / 100.0f;
        s_threshold = ConfigMisc.GetInt("fight_aim_begin_acc_length") / 100.0f;
        s_thresholdMaxSpeed = ConfigMisc.GetInt("fight_aim_begin_speed_max") / 100.0f;
    }

    public void TouchBegan(Vector2 position)
    {
        m_bFirstMove = true;
        m_beginPosition = position;

        InitYawAndPitch();
    }

    public void TouchMove(MyTouch touch, float sensitivity)
    {
        Vector2 positionDelta;
        positionDelta = new Vector2();
        // The first move has no m_lastPosition yet, so it uses the touch's own delta.
        if (m_bFirstMove == true)
        {
            positionDelta = touch.deltaPosition;
            m_bFirstMove = false;
        }
        else
        {
            positionDelta = touch.position - m_lastPosition;
        }

        m_lastPosition = touch.position;

        sensitivity = CalcSpeedFactor(touch.position, sensitivity);
        m_interPolation.TouchChange(positionDelta);
        positionDelta = m_interPolation.ActualSmoothedTouch();

        // When the smoothed delta is zero, RotateVelocity is skipped and YawAdd and PitchAdd keep
        // their previous values.
        if (positionDelta != Vector2.zero)
        {
            float xDelta, yDelta;
            if (Dpi == 0)
            {
                // 转化成角度
                float amount_X_degrees_for_one_dpi = 45 / (Screen.width * 0.250f);
                // Maps a quarter of the screen width to 45 degrees. On a 1920-wide screen that is
                // 45/480 = 0.09375 degrees per pixel, so 10 px at sensitivity 1 gives
                // 0.9375*(1+1)*10 = 18.75.
                float amount_Y_degrees_for_one_dpi = 30 / (Screen.height * 0.250f);

                xDelta = positionDelta.x * amount_X_degrees_for_one_dpi;
                yDelta = positionDelta.y * amount_Y_degrees_for_one_dpi;

                xDelta *= (sensitivity + 1f) * 10;
                yDelta *= (sensitivity + 1f) * 10;
            }
            else
            {
                
                var maxSpeed = 3.4846625f; // 理论屏幕输出速度上限
                // Divides by the screen width in inches. For example, 1920 px at 320 dpi is 6 in,
                // giving 0.5808, so a 32 px delta (0.1 in) becomes about 0.058.
                var dpiMaxSpeed = maxSpeed / (Screen.width / Dpi); // 1个dpi时，对应屏幕输出速度上限
                var heightMaxSpeed = 2.9447854f / (Screen.height / Dpi);
                var heightToWidthFactor = 0.8f; // y轴速度要比理论值要小，大致调整成0.8
                

                // 转换成屏幕输出速度
                xDelta = (positionDelta.x / Dpi) * dpiMaxSpeed * factor;
                yDelta = (positionDelta.y / Dpi) * heightToWidthFactor * heightMaxSpeed * factor;

                // 校正
                var isXLessThan0 = xDelta < 0;
                var isYLessThan0 = yDelta < 0;
                // The sign is stored separately so that scaling, the [0,1] clamp and SmoothStep
                // work on magnitudes. A clamped 1 becomes 220, which the next clamp cuts to 180
                // for x.
                xDelta = Mathf.Clamp((Mathf.Abs(xDelta) * (0.5f + 1.3f * sensitivity)), 0f, 1f);
                yDelta = Mathf.Clamp((Mathf.Abs(yDelta) * (0.5f + 1.3f * sensitivity)), 0f, 1f);
                xDelta = SmoothStep(xDelta);
                yDelta = SmoothStep(yDelta);
                // 从屏幕输出速度转换到角度速度
                xDelta = 220 * (!isXLessThan0 ? xDelta : -xDelta);
                yDelta = 220 * (!isYLessThan0 ? yDelta : -yDelta);

                // 限定赋值区间为（-180，180），（-40，40）
                xDelta = Mathf.Clamp(xDelta, -180, 180);
                yDelta = Mathf.Clamp(yDelta, -40, 40);
            }
            // Y is negated again here, after the smoothing and clamping.
            RotateVelocity(xDelta, -yDelta);
        }
    }

    /// <summary>
    /// 计算速度加速因子，根据传进来的滑动坐标；滑动距离。
    /// </summary>
    private float CalcSpeedFactor(Vector2 tp, float m_fSensitivity)
    {
        // Only horizontal distance from the touch start drives acceleration; ScreenUtil uses 96
        // where Dpi is 0.
        var d = Mathf.Abs(tp.x - m_beginPosition.x) / ScreenUtil.GetDpi();
        float speed = 0;
        // 在初速度阶段做处理，需要跨过初速度阶段
        if (d < s_threshold)
        {
            speed = s_InitSpeed;
        }
        else
        {
            speed = Mathf.Min(s_thresholdMaxSpeed, s_InitSpeed + (d - s_threshold) * s_acc);
        }

        speed = speed * m_fSensitivity;
        return speed;
    }

    private float SmoothStep(float x)
    {
        // Maps 0 to 0 and 1 to 1 and bends values in between: x = 0.5 gives curv 0.7 and a result
        // of 0.25*0.3 + 0.5*0.7 = 0.425.
        var threash = 0.39999998f;
        var top = 1.0f;
        var curv = x * top + (1 - x) * threash;
        return (x) * (x) * (1 - curv) + x * curv;
    }

    private void RotateVelocity(float xDelta, float yDelta)
    {
        var zoomFactor = 1f;
        if (HeroMain.singleton != null && HeroMain.singleton.m_gunScope != null)
        {
            var scope = HeroMain.singleton.m_gunScope;
            // Once the scope has finished zooming, turning is divided by the zoom factor; a factor
            // of 4 turns at a quarter of the rate.
            zoomFactor = (HeroMain.singleton.m_gunScope.InZoomEnd) ? 1 / scope.CurParams.ZoomFactor : 1f;
        }
        // This uses the field's 0.7, not the sensitivity argument passed to TouchMove.
        xDelta *= m_fSensitivity * zoomFactor;
        yDelta *= m_fSensitivity * zoomFactor;
        

        LockAixs(ref xDelta, ref yDelta);

        // 返回信息进行后面的转动
        YawAdd = xDelta;
        PitchAdd = yDelta;
    }

    private void LockAixs(ref float xAbsDelta, ref float yAbsDelta)
    {
        var xAbs = Mathf.Abs(xAbsDelta);
        var yAbs = Mathf.Abs(yAbsDelta);

        // An axis under 20% of the other is zeroed. For example, x 10 and y 1.5 zero y. At most
        // one axis is cleared per call.
        if (yAbs < xAbs * m_NoiseSinglex)
        {
            yAbsDelta = 0;
            return;
        }

        if (xAbs < yAbs * m_NoiseSinglex)
        {
            xAbsDelta = 0;
            return;
        }
    }

    private void InitYawAndPitch()
    {
        YawAdd = 0;
        PitchAdd = 0;
    }
}
