/*
 * Holds the logged-in player's role and the revive time. RoleInfo carries id, name and level.
 * MainModel is a lazily created singleton whose mainRole is set on login select and has its level
 * updated at match settlement. Its constructor reads the revive time from the "ow" game-rule line.
 */
namespace 졟
{
    public class RoleInfo
    {
        public long id
        {
            get;
            private set;
        }

        public string name;
        public int level;

        public RoleInfo(long id, RoleData data)
        {
            this.id = id;
            name = data.name;
            level = data.level;
        }

        public RoleInfo(long id, string name, int level)
        {
            this.id = id;
            this.name = name;
            this.level = level;
        }
    }
}

public class MainModel
{
    private static MainModel _Singleton;

    public static MainModel singleton
    {
        get
        {
            if (_Singleton == null)
            {
                _Singleton = new MainModel();
            }
            return _Singleton;
        }
    }
	public static string room_ip = "";
    private 졟.RoleInfo _mainRole;
    public 졟.RoleInfo mainRole
    {
        get { return _mainRole; }
        private set { _mainRole = value; }
    }

    public static float REBIRTH_TIME;

    private static void Toc_login_select(toc_login_select proto)
    {
        // Must arrive before any settlement message, which dereferences mainRole.
        singleton.mainRole = new 졟.RoleInfo(proto.id, proto.data);
    }

    private static void Toc_player_end_settle_add_exp(toc_player_end_settle_add_exp proto)
    {
        // Stores the level after the gain; the level-change log is sent only on web or PC and only
        // when the gain is positive.
        singleton.mainRole.level = proto.level + proto.level_add;
        if (Driver.m_platform == EnumPlatform.web || Driver.m_platform == EnumPlatform.pc)
        {
            if (proto.level_add > 0)
            {
                DockingModule.DockingService.SendRoleLevelChangeLog(singleton.mainRole.level.ToString());
            }
        }
    }

    MainModel()
    {
        Init();
    }


    public static string[] HeadIconName = new string[] { "leien", "li", "linyin"};

    public void Init()
    {
        var config = ConfigManager.GetConfig<ConfigGameRule>();
        var line = config.GetLine("ow");
        // Without an "ow" line, REBIRTH_TIME keeps its previous value, 0 initially.
        if(line != null) {
            REBIRTH_TIME = line.ReviveTime;
        }
    }
}
