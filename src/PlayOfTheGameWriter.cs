
/// <summary>
/// 对局激烈录制
/// </summary>
public class PlayOfTheGameWriter : BattleRecordWriter
{
    public override void DealSkipProto(byte[] protoBuf, int protoBufLen, string name, object proto)
    {
        if(proto is toc_fight_game_info)
        {
            AddGameInfo(protoBuf, protoBufLen, proto);
        }
        else if(proto is toc_fight_start_video)
        {
            // The start-video message ends skip mode and is still handled below.
            m_isSkipProto = false;
        }
        ProtoHandler.DealProto(name, proto);
    }

    public override void StartRecord(BattleRecordEnum recordType)
    {
        base.StartRecord(recordType);
        // Starts in skip mode, so protos before the start-video message go to DealSkipProto.
        m_isSkipProto = true;
    }

    public override void EndRecord()
    {
        if(m_batteRecordData.lstProto.Count > 0)
        {
            // Anchors playback to the first recorded proto when there is one; otherwise the
            // StartRecord time is kept.
            m_batteRecordData.protoStartTime = m_batteRecordData.lstProto[0].time;
        }
        base.EndRecord();
    }
}
