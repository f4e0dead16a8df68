/// <summary>
/// Field bits for TimeUtil.FormatTime: 1 minutes, 2 hours, 4 days, 0 adapts to the value, 3 = 1+2.
/// </summary>
public enum TimeFormatMode : uint
{
    AutoAdapt = 0,
    MinuteTime = 1,
    HourTime = 2,
    CutCombine = 3,
    DayTime = 4,
}
