/// <summary>
/// Collects user actions for analytics. No analytics service is linked in this build, so an
/// event is written to the log only.
/// </summary>
public class DataCollect
{
    static DataCollect s_instance;

    public static DataCollect GetInstance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new DataCollect();
            }
            return s_instance;
        }
    }

    public void TrackUserClickEvent(string eventName)
    {
        Logger.Log("TrackUserClickEvent {0}", eventName);
    }
}
