
/// <summary>
/// 录像录制
/// </summary>
public class BattleRecordWriter
{
    protected BattleRecordData m_batteRecordData;
    protected BattleRecordEnum m_recordType;
    /// <summary>
    /// Exposed through isSkipProto; subclasses turn it on and off around the stretch they handle in
    /// DealSkipProto.
    /// </summary>
    protected bool m_isSkipProto;

    public BattleRecordWriter()
    {
        m_batteRecordData = new BattleRecordData();
    }

    /// <summary>
    /// 设置录像的主角
    /// </summary>
    public virtual void SetHero(long pid, int actorId, int heroCfgId)
    {
        m_batteRecordData.pid = pid;
        m_batteRecordData.actorId = actorId;
        m_batteRecordData.heroCfgId = heroCfgId;
    }

    /// <summary>
    /// 开始 录制
    /// </summary>
    public virtual void StartRecord(BattleRecordEnum recordType)
    {
        // Resets the data and the type first, so a reused writer starts empty.
        ClearRecord();
        m_recordType = recordType;
        // Needs BattleRecordManager.singleton to exist; the version saved here is the one the
        // manager's scan compares against.
        m_batteRecordData.version = BattleRecordManager.singleton.battleRecordCfg.ProtoVersion;
        m_batteRecordData.protoStartTime = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 记录协议，战斗协议带上消息id
    /// </summary>
    public virtual void AddProto(byte[] protoBuf, int protoBufLen, object proto)
    {
        // Only fight protos carry a message id; all others are stored with id 0, so
        // HighLightsWriter's id search can never match them.
        toc_fight_base fightProto = proto as toc_fight_base;
        if(fightProto != null)
        {
            m_batteRecordData.AddProto(protoBuf, protoBufLen, fightProto.msgId);
            return;
        }
        m_batteRecordData.AddProto(protoBuf, protoBufLen, 0);
    }

    public virtual void AddCustomParam(string customParam)
    {
        m_batteRecordData.AddCustomParam(customParam);
    }

    /// <summary>
    /// 处理跳过录制时收到的协议
    /// </summary>
    public virtual void DealSkipProto(byte[] protoBuf, int protoBufLen, string name, object proto)
    {
    }

    public virtual void AddGameInfo(byte[] protoBuf, int protoBufLen, object proto)
    {
        m_batteRecordData.AddGameInfo(protoBuf, protoBufLen);
    }

    /// <summary>
    /// 结束 录制，保存到文件
    /// </summary>
    public virtual void EndRecord()
    {
        m_batteRecordData.timeStamp = TimeUtil.GetNowTimeStamp();
        // Battle info is taken from the current world state at the moment recording ends, not when
        // it starts.
        m_batteRecordData.battleInfo.modeId = (int)global::졶.WorldManager.singleton.GetRuleModel();
        m_batteRecordData.battleInfo.roomId = global::졶.WorldManager.singleton.GetRoomId();
        m_batteRecordData.battleInfo.mapId = global::졶.WorldManager.singleton.GetMapId();
        m_batteRecordData.battleInfo.rule = global::졶.WorldManager.singleton.GetGameRule();
        m_batteRecordData.battleInfo.type = global::졶.WorldManager.singleton.GetFightType();
        SaveRecordToFile();
    }

    /// <summary>
    /// 文件名 类型_玩家id_时间_英雄配置id_地图id_版本.rec
    /// </summary>
    public void SaveRecordToFile()
    {
        if(!FileUtils.IsExistDirectory(fileRecordDirectory))
        {
            FileUtils.CreateDirectory(fileRecordDirectory);
        }
        // Six underscore-separated fields in the order the manager's scan splits them; the third
        // field, timeStamp, becomes the time used to sort newest first.
        string fileName = string.Format("{0}_{1}_{2}_{3}_{4}_{5}.rec", m_recordType.ToString(), m_batteRecordData.pid, m_batteRecordData.timeStamp, m_batteRecordData.heroCfgId, m_batteRecordData.battleInfo.mapId, m_batteRecordData.version);
        string filePath = fileRecordDirectory + fileName;
        FileUtils.SerlializeObjToFile(filePath, m_batteRecordData);
    }

    /// <summary>
    /// 清除录制数据
    /// </summary>
    public virtual void ClearRecord()
    {
        // The type is reset along with the data; StartRecord sets it again after calling this.
        m_recordType = BattleRecordEnum.None;
        m_batteRecordData.Reset();
        m_isSkipProto = false;
    }

    public string fileRecordDirectory { get { return BattleRecordManager.singleton.FILE_RECORD_DIRECTORY; } }

    public virtual bool isSkipProto { get { return m_isSkipProto; } }

    public static BattleRecordWriter GetRecordWriter(BattleRecordEnum recordType)
    {
        // Returns null for any other type.
        if(recordType == BattleRecordEnum.NormalMatch)
        {
            return new PlayOfTheGameWriter();
        }
        if(recordType == BattleRecordEnum.HighLights)
        {
            return new HighLightsWriter();
        }
        return null;
    }
}
