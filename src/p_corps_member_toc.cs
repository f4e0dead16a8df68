/// <summary>
/// Holds one corps member's record as public fields: identity, appearance, level, online state,
/// fight and ranking figures, team membership and the in-fight flag. Three of the fields carry a
/// serialization attribute with the arguments 0 and false.
/// </summary>
public class p_corps_member_toc
{
    public long id; //成员id
    public string name; //成员名称
    public int icon; //成员头像
    public int level; //成员等级
    public int logout_time; //成员离线时间，如果已经上线，时间设置为0
    public int qualifying_win;
    public int member_type; //成员类型
    public int fighting;

    [global::졶.NORVINOSerialize(0, false)]
    public int week_fighting;

    public int handle; //成员相框
    public int sex;
    public int hero_type; //英雄类型
    public int honor;
    public int score;
    public int corps_team_id; //战队id 没参加战队，值为0
    public bool fight; //战中、非战中

    [global::졶.NORVINOSerialize(0, false)]
    public int vip_level;

    [global::졶.NORVINOSerialize(0, false)]
    public int head_frame_id;
}
