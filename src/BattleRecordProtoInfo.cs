using System;

/// <summary>
/// One recorded message: its bytes, the fight message id (0 for others) and when it arrived.
/// </summary>
[Serializable]
public class BattleRecordProtoInfo
{
    public float time;
    public int msgId;
    public byte[] buf;
    public int bufLen;
}
