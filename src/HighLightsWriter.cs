/*
 * Highlight recording: it trims the protos already recorded to the stretch between a start message
 * id and an end message id, and sets the featured hero. It then stays in skip mode until the game
 * info arrives, stores it, and saves.
 */
using System.Collections.Generic;

/// <summary>
/// 高光录制
/// </summary>
public class HighLightsWriter : BattleRecordWriter
{
    /// <summary>
    /// 截取 开始消息 到 结束消息 之间的协议
    /// </summary>
    public void CaptureProto(int startMsgId, int endMsgId, int actorId, int heroCfgId)
    {
        List<BattleRecordProtoInfo> lstProto = m_batteRecordData.lstProto;
        int count = lstProto.Count;
        for(int i = 0; i < count; i++)
        {
            // Drops everything before the first proto with the start id; if none matches, the list
            // is kept from its beginning.
            if(lstProto[i].msgId == startMsgId)
            {
                lstProto.RemoveRange(0, i);
                break;
            }
        }
        count = lstProto.Count;
        for(int i = 0; i < count; i++)
        {
            if(lstProto[i].msgId == endMsgId)
            {
                // Keeps the list up to and including the first proto with the end id.
                lstProto.RemoveRange(i + 1, count - i - 1);
                break;
            }
        }
        HeroBase hero = global::졶.WorldManager.singleton.GetHero(actorId);
        if(hero != null)
        {
            SetHero(hero.heroData.pid, actorId, heroCfgId);
        }
        // Playback timing is measured from the first kept proto, so the list must not be empty
        // here.
        m_batteRecordData.protoStartTime = lstProto[0].time;
        m_isSkipProto = true;
    }

    public override void DealSkipProto(byte[] protoBuf, int protoBufLen, string name, object proto)
    {
        if(proto is toc_fight_game_info)
        {
            AddGameInfo(protoBuf, protoBufLen, proto);
            m_isSkipProto = false;
            EndRecord();
            return;
        }
        // Protos other than the game info are still handled normally while skip mode is on.
        ProtoHandler.DealProto(name, proto);
    }
}
