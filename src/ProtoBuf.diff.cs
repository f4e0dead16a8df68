/// <summary>
/// Plain data holders for audio clips, awaken data and weapon strength entries, filled by
/// ProtoBuf.cs decoders.
/// </summary>
public class p_audio_chat
{
    public int audio_id;
    public int duration;
    public byte[] content;
}

public class p_awaken_data
{
    public int level;
    public int[] props;
    public int times;
}

public class p_weapon_strength_info_toc
{
    public int weapon_id;
    public int state;
    public int level;
    public int cur_exp;
    public p_awaken_data awaken_data;
}
