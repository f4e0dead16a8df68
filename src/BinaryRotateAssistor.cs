/*
 * Runs an on-screen tuning panel for the two-stage rotation speed formula, plus the small IMGUI
 * helpers it draws with. Awake copies each rotation setting from GlobalConfigs into a float field
 * and a matching text string. OnGUI shows one row per setting and writes a value back to
 * GlobalConfigs only after the row's Apply button parses its text. CalcSensitivity picks the
 * high-speed pair (HS, HR) when the speed reaches T and the current time is within HD seconds of
 * the static time; otherwise it uses the low-speed pair (LS, LR). It also records the speed so
 * OnGUI can show it.
 */
using UnityEngine;

/// <summary>
/// 二段式转向辅助器（测试内容）。
/// <para>根据手指滑动速度调整放大倍数，大于阈值时采用高倍值。最终效果为二段式。</para>
/// 
/// <para>计算方法如下：
/// <para>滑动速度坐标：(S)。</para>
/// <para>阈值：(T)，低速参数：(LS, LR)，高速参数：(HS, HR)，高速持续时间：(HD)。</para>
/// <para>当S&lt;T时，VxLS+XxLR=(V/X)*S；</para>
/// <para>反之，VxHS+XxHR=(V/X)*S。</para>
/// </para>
/// </summary>
public class BinaryRotateAssistor : MonoBehaviour
{
    private readonly Rect m_desArea = new Rect(5, 40f, Screen.width, Screen.height);
    /// <summary>
    /// While this stays at float.MaxValue, adding a normal-sized HD rounds back to float.MaxValue,
    /// so the time test in CalcSensitivity passes for any finite Time.time.
    /// </summary>
    public static float time = float.MaxValue; // 最后滑动时间
    #region Runtime Fields
    /// <summary>
    /// Static, so it is shared by every instance: it holds the last speed passed to CalcSensitivity
    /// and is shown as S in OnGUI.
    /// </summary>
    private static float s_sSpeed;
    #endregion

    #region Algorithm Configure Fields
    /// <summary>
    /// Each tunable value is kept twice: a float used by the formula and a string bound to its text
    /// box. The string becomes the float only when Apply parses it. m_sensitivityHX holds the high
    /// ratio, labelled HR and stored as RotateHighRatio.
    /// </summary>
    private float m_sensitivityHS;
    private float m_sensitivityLS;
    private float m_timeHD;
    private float m_sensitivityLR;
    private float m_sensitivityLX;
    private float m_sensitivityLY;
    private string m_sSensitivityLX;
    private string m_sSensitivityLY;
    private string m_sSensitivityHS;
    private string m_sSensitivityLS;
    private string m_sSensitivityHX;
    private float m_thresholdT;
    private float m_sensitivityHX;
    private string m_sSensitivityLR;
    private string m_sThresholdT;
    private string m_sTimeHD;
    #endregion

    #region Unity Methods
    /// <summary>
    /// 唤起事件方法。初始化各个字段
    /// </summary>
    public void Awake()
    {
        // Each getter returns its built-in default when nothing has been saved yet, so the first
        // run shows the defaults.
        m_sensitivityLX = GlobalConfigs.RotateSpeedX;
        m_sensitivityLY = GlobalConfigs.RotateSpeedY;
        m_thresholdT = GlobalConfigs.RotateThreshold;

        m_sensitivityLS = GlobalConfigs.RotateLowSpeed;
        m_sensitivityLR = GlobalConfigs.RotateLowRatio;

        m_sensitivityHS = GlobalConfigs.RotateHighSpeed;
        m_sensitivityHX = GlobalConfigs.RotateHighRatio;
        m_timeHD = GlobalConfigs.RotateHighTime;

        // Starting the strings as ToString of the floats makes HorizontalGroup's changed test
        // false at first, so no Apply button carries an asterisk.
        m_sThresholdT = m_thresholdT.ToString();
        m_sSensitivityLX = m_sensitivityLX.ToString();
        m_sSensitivityLY = m_sensitivityLY.ToString();
        m_sSensitivityLS = m_sensitivityLS.ToString();
        m_sSensitivityLR = m_sensitivityLR.ToString();
        m_sSensitivityHS = m_sensitivityHS.ToString();
        m_sSensitivityHX = m_sensitivityHX.ToString();
        m_sTimeHD = m_timeHD.ToString();
    }

    /// <summary>
    /// 自适应方法。依据传递过来的参数，计算滑动速度，同时确定是否采用高速模式。
    /// </summary>
    /// <param name="speed">计算滑动速度依据的参数</param>
    /// <param name="fixspeed">矫正滑动速度</param>
    /// <returns>滑动速度</returns>
    public float CalcSensitivity(float speed, float fixspeed)
    {
        s_sSpeed = speed;
        // With the defaults T=5, HS=0, HR=3, LS=0, LR=1 and fixspeed 40: speed 6 inside the window
        // gives 0+40*3=120; speed 4 gives 0+40*1=40.
        if (speed >= m_thresholdT && Time.time <= time + m_timeHD)
        {
            return m_sensitivityHS + fixspeed * m_sensitivityHX;
        }
        else
        {
            return m_sensitivityLS + fixspeed * m_sensitivityLR;
        }
    }
    #endregion

    #region OnGUI
    private void OnGUI()
    {
        // Draws against an 800x480 reference layout; on a 1600x960 screen every control is drawn
        // at twice its size.
        GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / 800f, Screen.height / 480f, 1));
        GUIControls.HorizontalLabel("Rotation V: When S<T, V=LS+Sensitivity xLR, otherwise, V=HS+Sensitivity xHR.");

        GUILayout.Space(10f);
        
        GUIControls.HorizontalLabel("Slide speed S:" + s_sSpeed);
        
        // Each row follows the same pattern. Typing alone changes nothing; the PlayerPrefs-backed
        // setter runs only when Apply returns true after a successful parse.
        if (GUIControls.HorizontalGroup("Partition value T:", ref m_thresholdT, ref m_sThresholdT))
        {
            GlobalConfigs.RotateThreshold = m_thresholdT;    
        }

        // Gaps between groups are 10*HeightRatio = 12 units, while the gap under the formula text
        // is a flat 10.
        GUILayout.Space(10f * GUIControls.HeightRatio);
        if (GUIControls.HorizontalGroup("Sensitivity X:", ref m_sensitivityLX, ref m_sSensitivityLX))
        {
            GlobalConfigs.RotateSpeedX = m_sensitivityLX;
        }
        if (GUIControls.HorizontalGroup("Sensitivity Y:", ref m_sensitivityLY, ref m_sSensitivityLY))
        {
            GlobalConfigs.RotateSpeedY = m_sensitivityLY;
        }

        GUILayout.Space(10f * GUIControls.HeightRatio);
        if (GUIControls.HorizontalGroup("Low speed value LS:", ref m_sensitivityLS, ref m_sSensitivityLS))
        {
            GlobalConfigs.RotateLowSpeed= m_sensitivityLS;
        }
        if (GUIControls.HorizontalGroup("Low multiple LR:", ref m_sensitivityLR, ref m_sSensitivityLR))
        {
            GlobalConfigs.RotateLowRatio = m_sensitivityLR;
        }

        GUILayout.Space(10f * GUIControls.HeightRatio);
        if (GUIControls.HorizontalGroup("High speed value HS:", ref m_sensitivityHS, ref m_sSensitivityHS))
        {
            GlobalConfigs.RotateHighSpeed = m_sensitivityHS;
        }
        if (GUIControls.HorizontalGroup("High multiple HR:", ref m_sensitivityHX, ref m_sSensitivityHX))
        {
            GlobalConfigs.RotateHighRatio = m_sensitivityHX;
        }
        if (GUIControls.HorizontalGroup("Duration of Validity:", ref m_timeHD, ref m_sTimeHD))
        {
            GlobalConfigs.RotateHighTime = m_timeHD;
        }

    }
    #endregion

    /// <summary>
    /// 重新读取XY旋转灵敏度。
    /// </summary>
    private void ReadSensitivityXY()
    {
        // Reloads the stored X and Y sensitivities and rebuilds their strings, so the text boxes
        // match the stored numbers again.
        m_sensitivityLX = GlobalConfigs.RotateSpeedX;
        m_sensitivityLY = GlobalConfigs.RotateSpeedY;
        m_sSensitivityLX = m_sensitivityLX.ToString();
        m_sSensitivityLY = m_sensitivityLY.ToString();
    }
}

/// <summary>
/// Stateless static helpers built on GUILayout; they only work when called from inside an OnGUI
/// pass.
/// </summary>
public sealed class GUIControls
{
    #region Fields and Prpoperities
    /// <summary>
    /// A fixed 1.2 multiplier for control heights and vertical gaps; WidthRatio below is 1, so
    /// widths are unscaled.
    /// </summary>
    public static float HeightRatio
    {
        get
        {
            return 1.2f;
        }
    }

    public static float WidthRatio
    {
        get
        {
            return 1f;
        }
    }
    #endregion

    #region OnGUI
    /// <summary>
    /// Draws a label, a text box and an Apply button in one row. sValue is passed by ref so the
    /// typed text survives between frames in the caller's field.
    /// </summary>
    public static bool HorizontalGroup(string label, ref float value, ref string sValue)
    {
        bool ret = false;
        GUILayout.BeginHorizontal();
        HorizontalLabel(label, 80f * WidthRatio);
        sValue = GUILayout.TextField(sValue, GUILayout.MaxWidth(160f * WidthRatio), GUILayout.MaxHeight(25f * HeightRatio));
        // The asterisk marks text that differs from the float's own ToString. For value 5, the
        // text "5.0" counts as changed because "5" != "5.0".
        bool bChanged = sValue != ((float)value).ToString();
        if (GUILayout.Button("Apply" + (bChanged ? "*" : string.Empty), GUILayout.MaxWidth(60f * WidthRatio), GUILayout.MaxHeight(25f * HeightRatio)))
        {
            // On a failed parse value keeps its old number and the text shows "Data error", and
            // false is returned, so the caller saves nothing.
            float parsed;
            if (!float.TryParse(sValue, out parsed))
            {
                sValue = "Data error";
            }
            else
            {
                value = parsed;
                ret = true;
            }
        }
        GUILayout.EndHorizontal();

        return ret;
    }

    /// <summary>
    /// The default width of int.MaxValue leaves the label effectively unbounded. Text is white at
    /// size 18.
    /// </summary>
    public static void HorizontalLabel(string label, float width = int.MaxValue, float height = 20f, int fontSize = 18)
    {
        GUIStyle style = new GUIStyle()
        {
            normal = { textColor = Color.white },
            fontSize = fontSize,
        };

        GUILayout.Label(label, style,
            GUILayout.MaxWidth(width),
            GUILayout.MaxHeight(height));
    }

    /// <summary>
    /// Returns the slider's new value, and the caller has to store it; the value is shown beside
    /// the slider to three decimals.
    /// </summary>
    public static float HorizontalSlider(string label, float value, float leftValue, float rightValue)
    {
        GUILayout.BeginHorizontal();
        HorizontalLabel(label, 80f * WidthRatio, 40f * HeightRatio);
        value = GUILayout.HorizontalSlider(value, leftValue, rightValue);
        HorizontalLabel(value.ToString("0.000"), 40f * WidthRatio, 40f * HeightRatio);
        GUILayout.EndHorizontal();

        return value;
    }

    #endregion
}
