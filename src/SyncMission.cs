/// <summary>
/// One mission's id, required and completed counts, and state; NONE and ACCEPT share value 0.
/// </summary>
public class SyncMission
{
    public  int m_iMissionId;

    public  int  m_configCount;
    public  int  m_doneCount;

    public  enum MISSION_STATE
    {
        CANNTDO = -1,
        ACCEPT = 0,
        NONE = ACCEPT,
        DOING = 1,
        DONE = 2,
        GOTREWARD = 3,
        CLOSE = 4
    }
    public MISSION_STATE m_status;

}
