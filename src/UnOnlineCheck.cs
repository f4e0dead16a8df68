/*
 * Kicks idle players. Init takes the timeout, and zero or less leaves timing off. Update, skipped
 * in the editor, shows a warning with a countdown once the player has been idle to within 15 s of
 * the timeout. Pressing the warning's button or performing any action restarts timing. When the
 * full timeout passes, it shows a kick notice that survives scene loads and sends a leave request
 * marked as a kick-out. SetLastActionType is how input refreshes the idle timer.
 */
using UnityEngine;

/// <summary>
/// 掉线检测，长时间不操作会被踢出游戏.
/// 地图配置文件配置, timeOutTime :  超时时间 0为不检测（单位：秒）
/// </summary>
class UnOnlineCheck : IManager
{
    /// <summary>
    /// 延迟提示时间
    /// </summary>
    const float TIP_DELAY_TIME = 15;

    /// <summary>
    /// 操作提示字符串
    /// </summary>
    const string TIP_OPERATE = "You are idle for a while. Idleness will result in being kicked. \n\nPerform any operation to keep you in game.";
    
    /// <summary>
    /// 断线提示字符串
    /// </summary>
    const string TIP_KICKED = "You are kicked from the game due to being idle for too long";

    float tipTime;
    float waitTime;
    float timeOut;                  //超时时间（秒）
    /// <summary>
    /// Measured with Time.time, so it is in seconds of scaled game time.
    /// </summary>
    float lastActionTime;           //最后一次操作时间（秒）
    ActionType lastActionType;      //操作类型
    bool isTiming;                  //计时开始
    bool isDetecting;               //进入检测
    bool isReset;                   //是否重置

    public UnOnlineCheck() { }

    public void Init(float timeOutTime)
    {
        timeOut = timeOutTime;
        isTiming = false;
        isDetecting = false;
        isReset = false;

        // With a timeout of zero or less, isTiming stays false and Update never warns or kicks.
        if (timeOut > 0)
        {
            ResetTimeStamp();
        }
    }

    public void Reset()
    {
        isReset = true;
    }

    /// <summary>
    /// 重置时间戳
    /// </summary>
    public void ResetTimeStamp()
    {
        // Hides the warning panel only if it is showing.
        if (isDetecting == true)
        {
            UIManager.HideTipPanel();
        }

        isTiming = true;
        isDetecting = false;
        lastActionType = ActionType.NONE;
        lastActionTime = Time.time;
    }

    /// <summary>
    /// 检测
    /// </summary>
    public void Update()
    {
        if (Application.isEditor == true)
        {
            return;
        }

        if (isTiming == true)
        {
            float elapse = Time.time - lastActionTime;
            // For example, with timeOut = 60 the warning appears after 45 s idle, with restTime =
            // 15. A timeout under 15 s warns on the first checked frame.
            if (isDetecting == false && elapse >= timeOut - TIP_DELAY_TIME)
            {
                //进入检测状态，提示 键盘操作有效
                isDetecting = true;
                float restTime = timeOut - elapse;
                //应该是返回键
                UIManager.ShowTipPanel(TIP_OPERATE, ResetTimeStamp, null, false, false, "Back", null, restTime);
            }
            else if (elapse >= timeOut)
            {
                //静止状态
                isTiming = false;
                isDetecting = false;
                var tip = UIManager.ShowTipPanel(TIP_KICKED, null);
                // Keeps the kick notice visible through the scene change that follows leaving the
                // fight.
                tip.DontDestroyOnLoad = true;
                NetClient.Send(new tos_fight_leave { is_kick_out = true });
            }
        }
    }

    /// <summary>
    /// 设置最后一次操作时间
    /// </summary>
    public void SetLastActionType(ActionType actionType)
    {
        // An action during the warning fully restarts timing and closes the warning panel;
        // otherwise only the time and action type are recorded.
        if (isDetecting == true)
        {
            ResetTimeStamp();
            return;
        }
        lastActionTime = Time.time;
        lastActionType = actionType;
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        isTiming = false;
        isReset = false;

        // Closes the warning panel if it is still showing when the check is released.
        if (isDetecting == true)
        {
            // 检测弹框
            UIManager.HideTipPanel();
        }
    }

    /// <summary>
    /// 获取时间戳
    /// </summary>
    public float timeStamp
    {
        get
        {
            // The last action time in Time.time seconds, set when timing restarts or an action is
            // recorded.
            return lastActionTime;
        }
    }

    public ActionType actionType
    {
        get
        {
            return lastActionType;
        }
    }

}
