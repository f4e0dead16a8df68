/// <summary>
/// Debug switches the GM panel (UIGmPanel) toggles.
/// </summary>
public static class DebugSetting
{
    public static bool IsShowCameraLog;
    public static bool IsShowFireRateMsg;
    public static bool IsOpenSmallUI;
    public static bool IsShowCheckPosMsg;
    public static bool IsShowHitInfo;
    public static float TransFlySpeed;
    public static float TransSleepTime;
}
