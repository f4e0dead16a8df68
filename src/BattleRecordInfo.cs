/// <summary>
/// One recording file found on disk; the fields come from its name
/// (type_playerId_time_heroCfgId_mapId_version.rec).
/// </summary>
public class BattleRecordInfo
{
    public BattleRecordEnum recordType;
    public long playerId;
    public int time;
    public int heroCfgId;
    public int mapId;
    public string version;
    public string fileName;
}
