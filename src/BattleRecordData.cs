using System;
using System.Collections.Generic;

/// <summary>
/// What a recording file holds: the recorded hero, the battle, the game info message replayed
/// first (prevProto) and every message after it in order.
/// </summary>
[Serializable]
public class BattleRecordData
{
    [Serializable]
    public class BattleInfo
    {
        public int modeId;
        public uint roomId;
        public int mapId;
        public string rule;
        public string type;

        /// <summary>
        /// The enter message a replay starts with, built from the recorded battle.
        /// </summary>
        internal toc_fight_enter ToFightEnter()
        {
            return new toc_fight_enter { rid = roomId, map = mapId, rule = rule, type = type };
        }
    }

    public long pid;
    public int actorId;
    public int heroCfgId;
    public string version;
    public float protoStartTime;
    public int timeStamp;
    public BattleInfo battleInfo = new BattleInfo();
    public BattleRecordProtoInfo prevProto;
    public List<BattleRecordProtoInfo> lstProto = new List<BattleRecordProtoInfo>();
    public List<string> lstCustomParams = new List<string>();

    /// <summary>
    /// Copies the message, as the receive buffer is reused.
    /// </summary>
    public void AddProto(byte[] protoBuf, int protoBufLen, uint msgId)
    {
        lstProto.Add(NewProto(protoBuf, protoBufLen, (int)msgId));
    }

    public void AddCustomParam(string customParam)
    {
        lstCustomParams.Add(customParam);
    }

    public void AddGameInfo(byte[] protoBuf, int protoBufLen)
    {
        prevProto = NewProto(protoBuf, protoBufLen, 0);
    }

    public void Reset()
    {
        pid = 0;
        actorId = 0;
        heroCfgId = 0;
        version = null;
        protoStartTime = 0;
        timeStamp = 0;
        battleInfo = new BattleInfo();
        prevProto = null;
        lstProto.Clear();
        lstCustomParams.Clear();
    }

    private static BattleRecordProtoInfo NewProto(byte[] protoBuf, int protoBufLen, int msgId)
    {
        byte[] buf = new byte[protoBufLen];
        Array.Copy(protoBuf, buf, protoBufLen);
        return new BattleRecordProtoInfo { time = UnityEngine.Time.realtimeSinceStartup, msgId = msgId, buf = buf, bufLen = protoBufLen };
    }
}
