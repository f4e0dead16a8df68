/*
 * Holds one hero's battle state as received from the server and answers gameplay queries from it.
 * InitData is the entry point. It keeps the protobuf role record, which later backs state, camp,
 * id and hero id, and copies position and yaw. It also builds the skill cooldown list, splits life
 * into five LifeInfo layers and loads learned motions. Damage and the life properties then work on
 * those layers, counting entries 2 and 4 at their current value instead of a maximum. Kill
 * streaks, contribution, harm records and motions are kept alongside through their own calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 服务器数据结构的 英雄数据
/// </summary>
public class HeroData
{
    private p_fight_role m_roleData = null;//protobuf协议数据类
    private List<LifeInfo> m_LifeInfo;
    private ConfigHeroLine m_heroCfgData = null;
    private Vector3 m_serverPos = new Vector3();
    private Vector3 m_eulerAngle = new Vector3();
    private float m_power = 0;//战力
    private float m_Enery;
    private float m_life = 0;
    /// <summary>
    /// Cached total maximum. maxLife recomputes it from the layers on every read, while the curLife
    /// setter clamps against whatever value it last held.
    /// </summary>
    private float m_MaxLife;
    private int mTotalAddLifeSpeed;
    private float mFightContribute;
    public List<HarmInfo> m_BeAttckHarmList = null; //消息列表
    /// <summary>
    /// Set in InitData when the hero id appears in Data.Instance.BenevolentHeroID.
    /// </summary>
    bool isBenevolentPlayer;

    /// <summary>
    /// Motions keyed by id. LoadHeroSkillMotion creates this dictionary anew, so the other motion
    /// methods rely on InitData having run first.
    /// </summary>
    private Dictionary<int, p_motion_info> m_motions;
    public List<SkillCDinfo> skillcdList;

    /// <summary>
    /// 安装从服务器接收的数据更新本地的英雄数据类
    /// </summary>
    /// <param name="data">来自服务器的数据</param>
    internal void InitData(p_fight_role data)
    {
        m_roleData = data;

        // pos carries x, y and z in slots 0 to 2. The yaw is read from slot 4, the same slot
        // GetRot uses.
        m_serverPos.x = data.pos[0];
        m_serverPos.y = data.pos[1];
        m_serverPos.z = data.pos[2];

        // Only the yaw comes from the server; pitch and roll are forced to zero.
        m_eulerAngle.x = 0;
        m_eulerAngle.z = 0;
        m_eulerAngle.y = data.pos[4];

        // This is null when hero_id has no config line. LoadHeroCDTime and the life fallback below
        // check for that case.
        m_heroCfgData = ConfigManager.GetConfig<ConfigHero>().GetLine(data.hero_id);

        m_power = 0;
        //冷却时间初始化
        skillcdList = new List<SkillCDinfo>();
        fightContribute = data.contribute;
        for (int i = 0, length = data.skill_cd_list.Length; i < length; i++)
        {
            // The remaining time is the server's cd_time minus the current timestamp. Example:
            // cd_time 1005 at timestamp 1000 leaves 5, while an expired 990 gives -10, which
            // LoadHeroCDTime clamps to 0.
            skillcdList.Add(new SkillCDinfo
            {
                info = data.skill_cd_list[i],
                useTime = Time.timeSinceLevelLoad,
                timeCD = data.skill_cd_list[i].cd_time - TimeUtil.GetNowTimeStamp(),
            });
        }
        // This call must follow the server loop. AddSkillCD skips ids already listed, so server
        // cooldowns win over the zero-cooldown entries added from config.
        LoadHeroCDTime();
        m_life = data.life;
        // Per-layer life from the server takes precedence. Without it, the whole pool goes into
        // one layer whose maximum is HP plus shield plus armor from config, or the current life
        // when no config exists.
        if (data.life_info != null && data.life_info.Length > 0)
        {
            InitLifeInfo(data.life_info);
        }
        else
        {
            if (m_heroCfgData != null)
            {
                m_MaxLife = m_heroCfgData.MaxHP + m_heroCfgData.MaxShield + m_heroCfgData.MaxArmor;
                InitLifeInfo(data.life, (int)m_MaxLife);
            }
            else
            {
                m_MaxLife = m_life;
                InitLifeInfo(data.life, data.life);
            }
        }
        // Reads mRoleData, which is valid here because m_roleData was assigned at the start of
        // InitData.
        isBenevolentPlayer = Util.ArrayContain<int>(Data.Instance.BenevolentHeroID, mRoleData.hero_id);
        LoadHeroSkillMotion(data.motions);
    }

    /// <summary>
    /// Adds zero-cooldown entries for the six config skills and for each weapon whose HeroID
    /// matches this hero. It then normalises every entry: negative remaining times become 0, and
    /// the value is written back into the protobuf cd_time.
    /// </summary>
    private void LoadHeroCDTime()
    {
        if (m_heroCfgData != null)
        {
            AddSkillCD(m_heroCfgData.Skill1);
            AddSkillCD(m_heroCfgData.Skill2);
            AddSkillCD(m_heroCfgData.Skill3);
            AddSkillCD(m_heroCfgData.Skill4);
            AddSkillCD(m_heroCfgData.Skill5);
            AddSkillCD(m_heroCfgData.Skill6);
            for (int i = 0; i < SGlobalConfig.weapon.m_dataArr.Length; ++i)
            {
                var item = SGlobalConfig.weapon.m_dataArr[i];
                if (item.HeroID == heroCfgID)
                {
                    AddSkillCD(item);
                }
            }
        }
        for (int i = 0; i < skillcdList.Count; i++)
        {
            if (skillcdList[i].timeCD < 0)
                skillcdList[i].timeCD = 0;
            // The int cast drops any fraction in the copy stored in info.cd_time, while timeCD
            // keeps the float.
            skillcdList[i].info.cd_time = (int)skillcdList[i].timeCD;
        }
    }

    /// <summary>
    /// Registers the weapon's Bullet1 and Bullet2 ids as cooldown entries, each only when its
    /// bullet config exists and links a nonzero SkillID. The id recorded is the bullet id itself.
    /// </summary>
    private void AddSkillCD(ConfigWeaponLine config)
    {
        var bullet = ConfigManager.GetConfig<ConfigBullet>().GetLine(config.Bullet1);
        if (bullet != null && bullet.SkillID != 0)
        {
            AddSkillCD(config.Bullet1);
        }
        bullet = ConfigManager.GetConfig<ConfigBullet>().GetLine(config.Bullet2);
        if (bullet != null && bullet.SkillID != 0)
        {
            AddSkillCD(config.Bullet2);
        }
    }

    /// <summary>
    /// Id 0 means no skill and is ignored. The linear scan keeps ids unique in skillcdList, so the
    /// first entry for an id stays.
    /// </summary>
    private void AddSkillCD(int skillId)
    {
        if (skillId == 0)
            return;
        for (int i = 0; i < skillcdList.Count; i++)
        {
            if (skillcdList[i].info.id == skillId)
            {
                return;
            }
        }
        var cdInfo = new p_fight_skill_cd{
            cd_time = 0,
            id = skillId
        };
        skillcdList.Add(new SkillCDinfo
        {
            info = cdInfo,
            useTime = Time.timeSinceLevelLoad,
            timeCD = cdInfo.cd_time
        });
    }

    /// <summary>
    /// Adds every value in the message to the running contribution. The setter floors the total at
    /// 0, so negative values cannot take it below zero.
    /// </summary>
    internal void OnFightContribute(toc_fight_contribute data)
    {
        for (int i = 0, length = data.list.Length; i < length; i++)
        {
            fightContribute += data.list[i].value;
        }
    }

    /// <summary>
    /// 初始化 人物 血量
    /// </summary>
    /// <param name="data"></param>
    internal void InitLifeInfo(p_life_info[] data)
    {
        // Always builds exactly five layers, padding missing ones with zeros and ignoring any
        // extras. Layers 2 and 4 use their life as their maximum, and life_max in the incoming
        // data is overwritten to match. Example: three entries of 80/100, 20/50 and 30/x give
        // m_life 130 and m_MaxLife 180.
        m_LifeInfo = new List<LifeInfo>();
        m_life = 0;
        m_MaxLife = 0;
        for (int i = 0; i < 5; i++)
        {
            if (i < data.Length)
            {
                if (i == 2 || i == 4)
                {
                    LifeInfo temp = new LifeInfo(data[i].life, data[i].life, data[i].recover_speed, data[i].recover_max_speed);
                    m_LifeInfo.Add(temp);
                }
                else
                {
                    LifeInfo temp = new LifeInfo(data[i].life, data[i].life_max, data[i].recover_speed, data[i].recover_max_speed);
                    m_LifeInfo.Add(temp);
                }
            }
            else
            {
                LifeInfo temp = new LifeInfo(0, 0, 0, 0);
                m_LifeInfo.Add(temp);
            }

            if (i < data.Length)
            {
                if (i == 2 || i == 4)
                {
                    m_life += data[i].life;
                    data[i].life_max = data[i].life;
                    m_MaxLife += data[i].life;
                }
                else
                {
                    m_life += data[i].life;
                    m_MaxLife += data[i].life_max;
                }
            }
        }
    }
    /// <summary>
    /// Same layering as InitLifeInfo(p_life_info[]) but from LifeInfo objects, reading only the
    /// first five entries. The totals are summed from the freshly built layers, so layers 2 and 4
    /// again count their current life as their maximum.
    /// </summary>
    public void InitData_LifeInfo(List<LifeInfo> info)
    {
        m_LifeInfo = new List<LifeInfo>();
        m_life = 0;
        m_MaxLife = 0;
        for (int i = 0; i < 5; i++)
        {
            if (i < info.Count)
            {
                if (i == 2 || i == 4)
                {
                    LifeInfo temp = new LifeInfo(info[i].life, info[i].life, info[i].recover_speed, info[i].recover_max_speed);
                    m_LifeInfo.Add(temp);
                }
                else
                {
                    LifeInfo temp = new LifeInfo(info[i].life, info[i].life_max, info[i].recover_speed, info[i].recover_max_speed);
                    m_LifeInfo.Add(temp);
                }
            }
            else
            {
                LifeInfo temp = new LifeInfo(0, 0, 0, 0);
                m_LifeInfo.Add(temp);
            }

            if (i == 2 || i == 4)
            {
                m_life += lifeInfo[i].life;
                lifeInfo[i].life_max = lifeInfo[i].life;
                m_MaxLife += lifeInfo[i].life;
            }
            else
            {
                m_life += lifeInfo[i].life;
                m_MaxLife += lifeInfo[i].life_max;
            }
        }
    }
    /// <summary>
    /// Puts the whole pool into layer 0 with the given current and maximum, followed by empty
    /// layers, then rebuilds through InitData_LifeInfo, which keeps five of the six entries.
    /// Example: cur 150 and max 200 give m_life 150 and m_MaxLife 200.
    /// </summary>
    private void InitLifeInfo(int cur, int max)
    {
        m_LifeInfo = new List<LifeInfo>();
        m_life = 0;
        m_MaxLife = 0;
        LifeInfo temp = new LifeInfo(cur, max, 0, 0);
        List<LifeInfo> tmpList = new List<LifeInfo>();
        tmpList.Add(temp);
        for (int i = 0; i < 5; i++)
        {
            LifeInfo t = new LifeInfo();
            tmpList.Add(t);
        }
        InitData_LifeInfo(tmpList);
    }

    /// <summary>
    /// 复活
    /// </summary>
    public virtual void ReviveData()
    {
        // The alive setter stores state 1 here. The kill-counter resets happen only when alive is
        // set to false.
        alive = true;
    }
    /// <summary>
    /// 扣血
    /// </summary>
    /// <param name="damage"></param>
    public void Damage(float damage)
    {
        // Positive damage drains layers from the last index down to 0. Negative damage heals from
        // index 0 upward, filling each layer to its life_max before moving to the next.
        if (lifeInfo != null)
        {
            if (damage >= 0)
            {
                // Example: layers [100, 50, 0, 0, 20] and damage 40 empty layer 4, pass the empty
                // layers, then leave 30 in layer 1. Damage larger than all life leaves every layer
                // at 0.
                for (int i = lifeInfo.Count - 1; i >= 0; i--)
                {
                    if (lifeInfo[i].life >= damage)
                    {
                        lifeInfo[i].life -= damage;
                        break;
                    }
                    else
                    {
                        damage -= lifeInfo[i].life;
                        lifeInfo[i].life = 0;
                    }

                }
                // m_life is summed again from the layers rather than reduced by the damage, so it
                // still matches the layers when damage exceeds the total.
                m_life = 0;
                for (int i = 0; i < lifeInfo.Count; i++)
                {
                    m_life += lifeInfo[i].life;
                }
            }
            else
            {
                // Example: damage -80 on layers at 50/100 and 0/50 fills layer 0 to 100, and the
                // remaining -30 raises layer 1 to 30.
                for (int i = 0; i < lifeInfo.Count; i++)
                {
                    if (lifeInfo[i].life >= damage)
                    {
                        if (lifeInfo[i].life - damage > lifeInfo[i].life_max)
                        {
                            damage -= lifeInfo[i].life - lifeInfo[i].life_max;
                            lifeInfo[i].life = lifeInfo[i].life_max;
                            continue;
                        }
                        else
                        {
                            lifeInfo[i].life -= damage;
                            break;
                        }
                    }
                    else
                    {
                        damage -= lifeInfo[i].life;
                        lifeInfo[i].life = 0;
                    }
                }
                m_life = 0;
                for (int i = 0; i < lifeInfo.Count; i++)
                {
                    m_life += lifeInfo[i].life;
                }
            }
        }

    }
    /// <summary>
    /// 变跟新的服务器位置和旋转角度
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="rotY"></param>
    public void SetServerPos(Vector3 pos, float rotY)
    {
        m_serverPos = pos;
        m_eulerAngle.y = rotY;
    }
    /// <summary>
    /// 变跟新的服务器位置
    /// </summary>
    /// <param name="pos"></param>
    public void SetServerPos(Vector3 pos)
    {
        m_serverPos = pos;
    }
    /// <summary>
    /// 变跟新的服务器旋转角度
    /// </summary>
    /// <param name="rotY"></param>
    public void SetServerRot(float rotY)
    {
        m_eulerAngle.y = rotY;
    }

    /// <summary>
    /// 获取显示部件的id 列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public List<int> GetDispPartData<T>() where T : ConfigItemLine
    {
        // Returns the disp_part ids that parse as integers and name an item of type T. A null or
        // empty disp_part gives an empty list, and unparseable or unknown entries are skipped.
        List<int> res = new List<int>();

        string[] args = mRoleData.disp_part;
        if (args == null || args.Length == 0)
            return res;

        int temp = 0;
        for (int i = 0; i < args.Length; i++)
        {
            if (int.TryParse(args[i], out temp))
            {
                ConfigItemLine item = ItemDataManager.GetItem(temp);
                if (item != null)
                    if (item is T)
                        res.Add(temp);
            }
        }

        return res;
    }

    /// <summary>
    /// 获取服务器的坐标值
    /// </summary>
    /// <param name="serverPos"></param>
    /// <returns></returns>
    public static Vector3 GetPos(float[] serverPos)
    {
        Vector3 res = Vector3.zero;
        if (serverPos != null && serverPos.Length >= 3)
        {
            res = new Vector3(serverPos[0], serverPos[1], serverPos[2]);
        }
        return res;
    }

    /// <summary>
    /// 获取服务器转换后的旋转角度
    /// </summary>
    /// <param name="serverPos"></param>
    /// <returns></returns>
    public static Vector3 GetRot(float[] serverPos)
    {
        Vector3 res = Vector3.zero;
        if (serverPos != null && serverPos.Length >= 6)
        {
            // Needs at least six entries but uses only slot 4, as the yaw. Shorter arrays give a
            // zero rotation.
            res = new Vector3(0, serverPos[4], 0);
        }
        return res;
    }
    /// <summary>
    /// The ref overloads leave pos and rot untouched when the array is too short, whereas GetPos
    /// and GetRot return zero.
    /// </summary>
    public static void GetPos(float[] serverPos, ref Vector3 pos)
    {
        if (serverPos != null && serverPos.Length >= 3)
        {
            pos.Set(serverPos[0], serverPos[1], serverPos[2]);
        }
    }
    public static void GetRot(float[] serverPos, ref Vector3 rot)
    {
        if (serverPos != null && serverPos.Length >= 6)
        {
            rot.Set(0, serverPos[4], 0);
        }
    }
    internal p_fight_role mRoleData
    {
        get { return m_roleData; }
    }
    internal p_fight_role 졟() { return m_roleData; }
    internal void 졶(toc_fight_contribute data) { OnFightContribute(data); }
    public List<LifeInfo> lifeInfo
    {
        get { return m_LifeInfo; }
    }

    /// <summary>
    /// 获取当前状态
    /// </summary>
    /// <value>The state.</value>
    protected int state
    {
        get
        {
            // State 1 means alive and 2 means dead, as the alive property maps it.
            return mRoleData.state;
        }
        set
        {
            mRoleData.state = value;
        }
    }
    /// <summary>
    /// 明确表示当前的状态，是 alive 还是 dead
    /// </summary>
    /// <value><c>true</c> if alive; otherwise, <c>false</c>.</value>
    public bool alive
    {
        get
        {
            return state == 1;
        }
        set
        {
            // Dying clears the streak, the total kill count and the last kill time; reviving
            // leaves them as they are.
            state = value ? 1 : 2;
            if (!value)
            {
                m_curContinueKill = 0;
                m_totalKillNum = 0;
                mLastKillVecticmTime = 0;
            }
        }
    }

    /// <summary>
    /// 是否已满血
    /// </summary>
    /// <value><c>true</c> if is full life; otherwise, <c>false</c>.</value>
    public bool isFullLife
    {
        // Both sides are truncated to int. So 99.6 of 100 is not full, but 100.2 of 100.9 is.
        get { return (int)curLife >= (int)maxLife; }
    }
    /// <summary>
    /// 当前血量
    /// </summary>
    /// <value>The current life.</value>
    public int CurLife
    {
        get { return (int)curLife; }
    }
    /// <summary>
    /// 当前血量
    /// </summary>
    /// <value>The current life.</value>
    public float curLife
    {
        get { return m_life; }
        set
        {
            // Clamped against the cached m_MaxLife, not a fresh maxLife, and no lower bound is
            // applied.
            m_life = value;
            if (m_life >= m_MaxLife)
            {
                m_life = m_MaxLife;
            }
        }
    }
    /// <summary>
    /// 血量的最大值
    /// </summary>
    /// <value>The max life.</value>
    public int MaxLife
    {
        // Rounds up, so a maximum of 99.2 reports 100.
        get { return Mathf.CeilToInt(maxLife); }
    }
    /// <summary>
    /// 血量的最大值
    /// </summary>
    /// <value>The max life.</value>
    public float maxLife
    {
        get
        {
            // Recomputes the total on every read, adding current life for layers 2 and 4 and
            // life_max for the others, and caches the result in m_MaxLife.
            if (lifeInfo != null)
            {
                m_MaxLife = 0;
                for (int i = 0; i < lifeInfo.Count; i++)
                {
                    if (i == 2 || i == 4)
                    {
                        m_MaxLife += lifeInfo[i].life;
                    }
                    else
                    {
                        m_MaxLife += lifeInfo[i].life_max;
                    }
                }
            }
            // A total of 0 becomes 1, so ratios such as lifeRate never divide by zero.
            if (m_MaxLife == 0) m_MaxLife = 1;
            return m_MaxLife;
        }
        set { m_MaxLife = value; }
    }
    /// <summary>
    /// 当前血量与最大血量的比例
    /// </summary>
    /// <value>The life rate.</value>
    public float lifeRate
    {
        get { if (maxLife > 0) return curLife / maxLife; return 0; }
    }
    /// <summary>
    /// 累计 血量回复速度（1s）
    /// </summary>
    /// <value>The total add life speed.</value>
    public int TotalAddLifeSpeed
    {
        get { return mTotalAddLifeSpeed; }
        set { mTotalAddLifeSpeed = value; }
    }
    /// <summary>
    /// 神模式
    /// </summary>
    /// <value><c>true</c> if god; otherwise, <c>false</c>.</value>
    public bool god
    {
        get { return false; }
    }
    /// <summary>
    /// 冰冻
    /// </summary>
    /// <value><c>true</c> if freeze; otherwise, <c>false</c>.</value>
    public bool freeze
    {
        get { return false; }
    }
    /// <summary>
    /// 站立时的移速
    /// </summary>
    /// <value>The speed of the stand move.</value>
    public float standMoveSpeed
    {
        get { return m_heroCfgData.StandMoveSpeed; }
    }
    /// <summary>
    /// 蹲下时的移速
    /// </summary>
    /// <value>The speed of the crouch move.</value>
    public float crouchMoveSpeed
    {
        get { return m_heroCfgData.CrouchMoveSpeed; }
    }
    /// <summary>
    /// 玩家内存id
    /// </summary>
    /// <value>The identifier.</value>
    public int id
    {
        get { return m_roleData.id; }
    }
    /// <summary>
    /// 玩家sql id
    /// </summary>
    /// <value>The p.</value>
    public long pid
    {
        get { return m_roleData.pid; }
    }
    /// <summary>
    /// 阵营
    /// </summary>
    /// <value>The camp.</value>
    public int camp
    {
        get
        {
            return mRoleData.camp;
        }
        set
        {
            mRoleData.camp = value;
        }
    }
    /// <summary>
    /// 当前的英雄配置表id
    /// </summary>
    /// <value>The hero identifier.</value>
    public int heroCfgID
    {
        get { return m_roleData.hero_id; }
        set
        {
            m_roleData.hero_id = value;
            // Changing the hero id also reloads the config line, which keeps config-derived values
            // such as the move speeds in step.
            m_heroCfgData = ConfigManager.GetConfig<ConfigHero>().GetLine(mRoleData.hero_id);
        }
    }
    /// <summary>
    /// 是否已选择英雄
    /// </summary>
    /// <value><c>true</c> if hero selected; otherwise, <c>false</c>.</value>
    public bool heroSelected
    {
        get { return heroCfgID != 0; }
    }
    /// <summary>
    /// 服务器更新的位置
    /// </summary>
    /// <value>The position.</value>
    public Vector3 pos
    {
        get { return m_serverPos; }
    }
    /// <summary>
    /// 服务器更新的旋转角度
    /// </summary>
    /// <value>The euler angle.</value>
    public Vector3 eulerAngle
    {
        get { return m_eulerAngle; }
    }
    /// <summary>
    /// 战力
    /// </summary>
    /// <value>The power.</value>
    public float Power
    {
        get { return m_power; }
        set { m_power = value; }
    }

    /// <summary>
    /// 贡献值
    /// </summary>
    public float fightContribute
    {
        get { return mFightContribute; }
        set
        {
            mFightContribute = value;
            // Contribution is floored at zero.
            if (mFightContribute <= 0)
            {
                mFightContribute = 0;
            }
        }
    }

    /// <summary>
    /// 当前的精力
    /// </summary>
    /// <value>The energy.</value>
    public float Energy
    {
        get { return m_Enery; }
        set { m_Enery = value; }
    }


    /// <summary>
    /// 第一次伤害
    /// </summary>
    /// <returns>The create info.</returns>
    /// <param name="actorId">Actor identifier.</param>
    public HarmInfo needCreatInfo(int actorId)
    {
        // Creates the harm list on first use. It returns the record whose beActorId matches, or
        // null, and never adds a record itself.
        if (m_BeAttckHarmList == null)
        {
            m_BeAttckHarmList = new List<HarmInfo>();
        }
        for (int i = 0; i < m_BeAttckHarmList.Count; i++)
        {
            if (m_BeAttckHarmList[i].beActorId == actorId)
            {
                return m_BeAttckHarmList[i];
            }
        }
        return null;
    }
    private int m_curContinueKill;
    private int m_totalKillNum;

    public int CountinuKillNum { get { return m_curContinueKill; } }
    public int TotalKillNum { get { return m_totalKillNum; } }
    public class SkillCDinfo
    {
        public p_fight_skill_cd info;
        public float useTime;
        public float timeCD;
    }
    float mLastKillVecticmTime = 0f;
    public void Do_Kill()
    {
        // A kill within 500 timestamp units of the previous one extends the streak; otherwise the
        // streak restarts at 1. The total counts every kill either way.
        if (mLastKillVecticmTime + 500 > TimeUtil.GetNowTimeStamp())
        {
            m_curContinueKill++;
            m_totalKillNum++;
        }
        else
        {
            m_curContinueKill = 1;
            m_totalKillNum++;
        }
        mLastKillVecticmTime = TimeUtil.GetNowTimeStamp();
    }
    internal void LoadHeroSkillMotion(p_motion_info[] data)
    {
        // A new dictionary is made even for null or empty input, which drops any earlier motions.
        m_motions = new Dictionary<int, p_motion_info>();
        if (data == null || data.Length == 0)
        {
            return;
        }
        for (int i = 0; i < data.Length; ++i)
        {
            LearnMotion(data[i]);
        }
    }
    public void ClearMotion()
    {
        m_motions.Clear();
    }
    internal void LearnMotion(p_motion_info data)
    {
        if (data == null)
        {
            return;
        }
        // A motion whose id already exists replaces the stored one.
        if (m_motions.ContainsKey(data.id))
        {
            m_motions[data.id] = data;
        }
        else
        {
            m_motions.Add(data.id, data);
        }
    }
    public void DelMotion(int id)
    {
        if (!m_motions.ContainsKey(id))
        {
            return;
        }
        m_motions.Remove(id);
    }
    internal p_motion_info GetMotionByID(int id)
    {
        p_motion_info data = null;
        // A missing id gives null instead of throwing.
        m_motions.TryGetValue(id, out data);
        return data;
    }
    internal List<p_motion_info> GetAllMotions()
    {
        // ToList returns a new list, so callers can change it without touching m_motions.
        return m_motions.Values.ToList();
    }

    public bool IsBenevolentPlayer { get { return isBenevolentPlayer; } }
}
