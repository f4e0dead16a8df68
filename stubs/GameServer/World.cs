// Stand-in for the game's server: the in-memory players, corps, teams, rooms and battles (no storage; all is lost on exit).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Player
    {
        public long id;
        public string account;
        public RoleData data;
        public List<p_item> items = new List<p_item>();
        public int nextItemUid = 1;
        public List<long> friends = new List<long>();
        public List<long> blacks = new List<long>();
        public List<long> fans = new List<long>();
        public long corpsId;
        // master and apprentice: players who asked this one to be their master, masters who asked this one
        // to be their apprentice, this one's master (0 when none) and apprentices
        public List<long> masterApplies = new List<long>();
        // the messages of the applications waiting on the player, by the other player's id
        public Dictionary<long, string> applyContexts = new Dictionary<long, string>();
        public List<long> apprenticeApplies = new List<long>(), apprentices = new List<long>();
        public long masterId;
        // the corps shop: buys of each mall row since the last refresh, refreshes today (of day corpsShopDay)
        public Dictionary<int, int> corpsShopBought = new Dictionary<int, int>();
        public int corpsShopRefreshes, corpsShopDay, corpsDonateCoin, corpsDonateVounch;
        // heroes, runes and settings: equip groups by hero id, rune pages, bought rune slots
        public Dictionary<int, p_bag> bags = new Dictionary<int, p_bag>();
        public List<p_rune_page> runePages = new List<p_rune_page>();
        public List<int> runeSlots = new List<int>();
        public Dictionary<int, int> heroRunePage = new Dictionary<int, int>();
        public Dictionary<string, int> options = new Dictionary<string, int>();
        public int heroSex, loginTime, banUntil;
        public p_view_card_info card;
        public List<p_zone_info_item> zone = new List<p_zone_info_item>();
        public Dictionary<string, object> clientValues = new Dictionary<string, object>();
        public List<string> complaints = new List<string>();
        // rewards and progress: mission and achievement state, taken reward keys ("event:3" ...)
        public Dictionary<int, p_mission_data_toc> missions = new Dictionary<int, p_mission_data_toc>();
        public HashSet<string> taken = new HashSet<string>();
        public Dictionary<int, p_signin_data_toc> signins = new Dictionary<int, p_signin_data_toc>();
        public List<p_quiz_info> quiz = new List<p_quiz_info>();
        public List<p_match_record> history = new List<p_match_record>();
        // credit: the score (full at 100), the total (the sum of its changes) and the log of the changes, oldest first
        public int credit = 100, totalCredit;
        public List<p_credit_info> creditLog = new List<p_credit_info>();
        public int matchCount, winCount, lotteryPoints, likes;
        // the battles the player ended as their best (the play of the game)
        public int mvpCount;
        public p_timer_box_win_box_data[] winBoxes;
        // play: the team, room and battle the player is in (0/null when none)
        public int teamId, roomId;
        internal Fight fight;
    }

    public class Corps
    {
        public p_corps_data_toc data;
        public List<long> members = new List<long>();
        // the log, mission progress by ConfigCorpsMission id, activeness and the corps match team
        public List<p_corps_log_toc> logs = new List<p_corps_log_toc>();
        public Dictionary<int, int> missionProgress = new Dictionary<int, int>();
        public int activeness;
        public List<p_corps_team_player> team = new List<p_corps_team_player>();
    }

    public class Team
    {
        public int id;
        public long leader;
        public string name;
        public bool open;
        public byte verify_join, type;
        public int verify_range, create_time;
        public List<long> members = new List<long>();
    }

    public partial class Room
    {
        public int id;
        public long leader;
        public string rule = "ow";
        public int map, max_player = 12;
        public Dictionary<long, int> pos = new Dictionary<long, int>();
        public List<long> spectators = new List<long>(), referees = new List<long>();
    }

    /// <summary>
    /// A battle: actor id and camp of each player, picked heroes; it ends after roundTime seconds.
    /// </summary>
    internal partial class Fight
    {
        public uint rid;
        public string type, rule;
        public int map, start, stage;
        public float roundTime = 300f;
        public Dictionary<long, p_fight_role> roles = new Dictionary<long, p_fight_role>();
        public System.Threading.Timer timer;
        public bool over;
        // a ladder battle a player left midway: it ends after toc_fight_scene_close's delay, moving no rank score
        public bool sceneClose;
        public Dictionary<long, bool> kickVote;
        public long kicked;
        // battle end and watching: players watching, the timers of the end's steps and of votes, who skipped the play of the game
        public List<long> watchers = new List<long>();
        public List<System.Threading.Timer> stepTimers = new List<System.Threading.Timer>();
        public HashSet<long> videoSkipped = new HashSet<long>();
    }

    public class World
    {
        public readonly Dictionary<int, Team> teams = new Dictionary<int, Team>();
        public readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        public readonly List<p_recruit> recruits = new List<p_recruit>();
        public readonly List<p_video_history> videos = new List<p_video_history>();
        public int nextTeamId = 1, nextRoomId = 1;
        public uint nextFightId = 1;
        /// <summary>
        /// Every new role holds one of each of these (the default items the client equips).
        /// </summary>
        public static readonly int[] StarterItems = { 1003, 1601, 1701, 1801 };

        readonly Dictionary<string, List<Player>> m_accounts = new Dictionary<string, List<Player>>();
        readonly Dictionary<long, Player> m_players = new Dictionary<long, Player>();
        public readonly Dictionary<long, Corps> corps = new Dictionary<long, Corps>();
        long m_nextId = 100001;
        long m_nextCorpsId = 1;

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public List<Player> Roles(string account)
        {
            List<Player> list;
            if (!m_accounts.TryGetValue(account, out list))
                m_accounts[account] = list = new List<Player>();
            return list;
        }

        /// <summary>
        /// A new role starts at level 1 with some money and the starter items.
        /// </summary>
        public Player Create(string account, string name)
        {
            Player p = new Player();
            p.id = m_nextId++;
            p.account = account;
            p.data = new RoleData();
            p.data.name = name;
            p.data.nick_name = name;
            p.data.level = 1;
            p.data.icon = 1;
            p.data.coin = 10000;
            p.data.diamond = 500;
            p.data.honor_quick_game = 1000;
            p.data.create_time = Now();
            foreach (int itemId in StarterItems)
                AddItem(p, itemId, 1);
            Roles(account).Add(p);
            m_players[p.id] = p;
            return p;
        }

        public p_item AddItem(Player p, int itemId, int count)
        {
            p_item item = p.items.Find(i => i.item_id == itemId);
            if (item == null)
            {
                item = new p_item { uid = p.nextItemUid++, item_id = itemId, create_time = (uint)Now() };
                p.items.Add(item);
            }
            item.item_cnt += count;
            return item;
        }

        public Player Get(long id)
        {
            Player p;
            m_players.TryGetValue(id, out p);
            return p;
        }

        public Player FindByName(string name)
        {
            foreach (Player p in m_players.Values)
                if (p.data.name == name)
                    return p;
            return null;
        }

        public IEnumerable<Player> All { get { return m_players.Values; } }

        public Corps CreateCorps(Player leader, string name, int pannel, int icon, int color)
        {
            Corps c = new Corps();
            c.data = new p_corps_data_toc
            {
                corps_id = m_nextCorpsId++, level = 1, name = name, notice = "", create_time = Now(),
                creator_id = leader.id, creator_name = leader.data.name, leader_id = leader.id, leader_name = leader.data.name,
                logo_pannel = pannel, logo_icon = icon, logo_color = color, max_member = 30
            };
            corps[c.data.corps_id] = c;
            Join(c, leader, 1);
            return c;
        }

        public void Join(Corps c, Player p, int memberType)
        {
            c.members.Add(p.id);
            p.corpsId = c.data.corps_id;
            List<p_corps_member_toc> list = new List<p_corps_member_toc>(c.data.member_list ?? new p_corps_member_toc[0]);
            list.Add(new p_corps_member_toc { id = p.id, name = p.data.name, icon = p.data.icon, level = p.data.level, member_type = memberType, sex = p.data.sex, honor = p.data.honor, vip_level = p.data.vip_level });
            c.data.member_list = list.ToArray();
            c.data.total_member_count = list.Count;
        }

        public void Quit(Corps c, Player p)
        {
            c.members.Remove(p.id);
            p.corpsId = 0;
            c.data.member_list = Array.FindAll(c.data.member_list, m => m.id != p.id);
            c.data.total_member_count = c.data.member_list.Length;
            if (c.members.Count == 0)
                corps.Remove(c.data.corps_id);
        }

        public void Leave(Session session)
        {
            if (session.Player != null)
                session.Player.data.last_logout_time = Now();
            if (session.Player != null)
                AddPlayed(session.Account, Now() - session.Player.loginTime);
        }

        // anti-addiction: each account's day (days since 1970) and seconds played on it, and the accounts that passed the real-name check
        readonly Dictionary<string, int[]> m_played = new Dictionary<string, int[]>();
        public readonly HashSet<string> realNamed = new HashSet<string>();

        public int PlayedToday(string account)
        {
            int[] day;
            return m_played.TryGetValue(account, out day) && day[0] == Now() / 86400 ? day[1] : 0;
        }

        public void AddPlayed(string account, int seconds)
        {
            m_played[account] = new[] { Now() / 86400, PlayedToday(account) + seconds };
        }
    }
}
