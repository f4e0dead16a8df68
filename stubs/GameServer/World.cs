// Stand-in for the game's server: the in-memory players (no storage; everything is lost on exit).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Player
    {
        public long id;
        public string account;
        public RoleData data;
        public List<long> friends = new List<long>();
        public List<long> blacks = new List<long>();
        public List<long> fans = new List<long>();
        public long corpsId;
    }

    public class World
    {
        readonly Dictionary<string, List<Player>> m_accounts = new Dictionary<string, List<Player>>();
        readonly Dictionary<long, Player> m_players = new Dictionary<long, Player>();
        long m_nextId = 100001;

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
        /// A new role starts at level 1 with some money to spend.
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
            p.data.honor_max = 0;
            p.data.coin = 10000;
            p.data.diamond = 500;
            p.data.honor_quick_game = 1000;
            p.data.create_time = Now();
            Roles(account).Add(p);
            m_players[p.id] = p;
            return p;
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

        public void Leave(Session session)
        {
            if (session.Player != null)
                session.Player.data.last_logout_time = Now();
        }
    }
}
