/*
 * Decodes the login select reply into a long id, a RoleData and two trailing ints. Load builds the
 * RoleData field by field in declaration order, copies id into its m_uid, and reads sid last.
 * RoleData also gives a display-name fallback and a static red-dot table that every instance
 * shares.
 */
using System.IO;
using 졶;

public class p_recharge_associator_info
{
    public int associator_type;
    public int associator_guarantee;
}

/// <summary>
/// Fields are declared in the same order toc_login_select.Load reads them, so a new wire field
/// belongs at the matching place in both.
/// </summary>
public class RoleData
{
    public string name;
    public int level;
    public int icon;
    public int exp;
    public int honor;
    public int honor_max;
    public int vip_level;
    public int sex;
    public int diamond;
    public int vounch;
    public int coin;
    public int medal;
    public int cash;
    public int power;
    public int stage;
    public int double_reward_times;
    public int first_pay_time;
    public int corps_coin;
    public int chenghao;
    public int blue_stone;
    public int purple_stone;
    public int white_stone;
    public int eventcoin_002;
    [NORVINOSerialize(0)]
    public int active_coin;
    [NORVINOSerialize(0)]
    public int last_logout_time;
    [NORVINOSerialize(1000)]
    public int honor_quick_game;
    public int create_time;
    public string nick_name;
    public int rune_chip;
    public int week_corps_match;
    [NORVINOSerialize(0)]
    public int week_added_coin;
    public int hero_soul;
    public int skin_soul;
    public int vounch_cost;
    public int quiz;
    [NORVINOSerialize(0)]
    public int head_frame_id;
    public int weapon_skin_soul;
    public int forever_hero_count;
    public int pay_money;
    [NORVINOSerialize(0)]
    public int sharedcoin;

    /// <summary>
    /// The role's id, taken from toc_login_select.id; not part of the wire data.
    /// </summary>
    public long m_uid { get; set; }

    /// <summary>
    /// The name to show: the role name, or the nick name while the role name is empty.
    /// </summary>
    public string GetShowName()
    {
        // Example: name "" and nick_name "Ace" give "Ace"; when both are empty or null, the result
        // is that empty or null nick_name.
        return string.IsNullOrEmpty(name) ? nick_name : name;
    }

    /// <summary>
    /// This overwrites name, not nick_name; passing null or an empty string makes GetShowName fall
    /// back to nick_name again.
    /// </summary>
    public void UpdatePlayerNickName(string showName)
    {
        name = showName;
    }

    /// <summary>
    /// The table is static, so its flags are shared by every RoleData and outlive the RoleData
    /// built on a new login.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<string, object> s_alertFlags = new System.Collections.Generic.Dictionary<string, object>();

    /// <summary>
    /// Records a red-dot state by name ("FriendApply", ...): a count or a flag; show false clears it.
    /// </summary>
    public static void SetAlertFlag(string key, object value, bool show)
    {
        // Hiding stores null instead of removing the entry, so the key stays present; a null key
        // throws ArgumentNullException.
        s_alertFlags[key] = show ? value : null;
    }
}

class toc_login_select : toc_base
{
    public long id;
    public RoleData data;
    public int times;
    public int reserve;

    public override string Typ{ get { return "login"; } }
    public override string Key { get { return "select"; } }
    public override string Name { get { return "toc_login_select"; } }
    public override int Id { get { return 65539; } }

    public override void Load(System.IO.BinaryReader br)
    {
        // The role id comes first on the wire, ahead of the whole RoleData block.
        this.id = br.ReadInt64();
        RoleData roleData = new RoleData();
        roleData.name = toc_base.LoadString(br);
        roleData.level = br.ReadInt32();
        roleData.icon = br.ReadInt32();
        roleData.exp = br.ReadInt32();
        roleData.honor = br.ReadInt32();
        roleData.honor_max = br.ReadInt32();
        roleData.vip_level = br.ReadInt32();
        roleData.sex = br.ReadInt32();
        roleData.diamond = br.ReadInt32();
        roleData.vounch = br.ReadInt32();
        roleData.coin = br.ReadInt32();
        roleData.medal = br.ReadInt32();
        roleData.cash = br.ReadInt32();
        roleData.power = br.ReadInt32();
        roleData.stage = br.ReadInt32();
        roleData.double_reward_times = br.ReadInt32();
        roleData.first_pay_time = br.ReadInt32();
        roleData.corps_coin = br.ReadInt32();
        roleData.chenghao = br.ReadInt32();
        roleData.blue_stone = br.ReadInt32();
        roleData.purple_stone = br.ReadInt32();
        roleData.white_stone = br.ReadInt32();
        roleData.eventcoin_002 = br.ReadInt32();
        // Fields marked NORVINOSerialize are still read on every login here, so the attribute does
        // not make them optional on this wire.
        roleData.active_coin = br.ReadInt32();
        roleData.last_logout_time = br.ReadInt32();
        roleData.honor_quick_game = br.ReadInt32();
        roleData.create_time = br.ReadInt32();
        // This is the block's second string; like name it is a UInt16-prefixed UTF-8 run, so the
        // offset of every field after it depends on its length.
        roleData.nick_name = toc_base.LoadString(br);
        roleData.rune_chip = br.ReadInt32();
        roleData.week_corps_match = br.ReadInt32();
        roleData.week_added_coin = br.ReadInt32();
        roleData.hero_soul = br.ReadInt32();
        roleData.skin_soul = br.ReadInt32();
        roleData.vounch_cost = br.ReadInt32();
        roleData.quiz = br.ReadInt32();
        roleData.head_frame_id = br.ReadInt32();
        roleData.weapon_skin_soul = br.ReadInt32();
        roleData.forever_hero_count = br.ReadInt32();
        roleData.pay_money = br.ReadInt32();
        roleData.sharedcoin = br.ReadInt32();
        data = roleData;
        // This is set after data is assigned, so code that holds only data still gets the role id
        // without a reference back to this message.
        data.m_uid = this.id;
        times = br.ReadInt32();
        reserve = br.ReadInt32();
        // Worked size: id takes 8 bytes, 38 ints take 152, times and reserve take 8, sid takes 4,
        // and the two string prefixes take 4, so the reply is at least 176 bytes.
        sid = br.ReadUInt32();
    }
}
