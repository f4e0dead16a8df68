/// <summary>
/// Data of the activity frame (the event screens). Driver ticks it every frame; the event
/// data and its queries belong with the event screens that read them.
/// </summary>
public static class ActivityFrameDataManager
{
    public static void Update()
    {
    }
}
