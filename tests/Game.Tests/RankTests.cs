extern alias server;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class RankTests
    {
        readonly Session m_session;

        public RankTests(Session session) { m_session = session; }

        // The rank list opens from the main hall; picking the coin board fetches that board
        // and shows the player's own place and coin as the server ranks them.
        [Fact]
        public void RankListShowsThePlayersPlaceOnTheChosenBoard()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            m_session.Click("PanelMain2/count/rightBarContent/btnRank");
            m_session.Frames(20);
            m_session.Click("PanelRankList2/RankLists/content/ItemRankList1");
            m_session.Frames(20);
            string screen = m_session.Screen();
            int place = m_session.Server.World.All.Count(p => p.data.coin > me.data.coin || (p.data.coin == me.data.coin && p.id < me.id)) + 1;
            Assert.Contains("txtMyScore \"My Coin:" + me.data.coin + "\"", screen);
            Assert.Contains("txtMyRank \"" + place + "\"", screen);
            Assert.Contains("\"" + me.data.name + "\"", screen);
            m_session.Click("PanelRankList2/btnBack");
            m_session.Frames(10);
            Assert.DoesNotContain("PanelRankList2", m_session.Screen());
        }

        // Below level 10 the level board is the "newer_" board of the players below level 10,
        // and the player's line shows the place on it.
        [Fact]
        public void LevelBoardBelowLevelTenShowsThePlayersPlace()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            Assert.True(me.data.level < 10);
            m_session.Click("PanelMain2/count/rightBarContent/btnRank");
            m_session.Frames(20);
            m_session.Click("PanelRankList2/RankLists/content/ItemRankList0");
            m_session.Frames(20);
            int place = m_session.Server.World.All.Count(p => p.data.level < 10 && (p.data.level > me.data.level || (p.data.level == me.data.level && p.id < me.id))) + 1;
            string screen = m_session.Screen();
            Assert.Contains("txtMyRank \"" + place + "\"", screen);
            Assert.Contains("txtMyScore \"My level:" + me.data.level + "\"", screen);
            m_session.Click("PanelRankList2/btnBack");
            m_session.Frames(10);
        }

        // The hero tab's first board, the level board, needs no hero filter (ConfigRankListFliter), so the
        // tab shows none and the board is the player's level board.
        [Fact]
        public void HeroTabShowsTheHeroFilterOnlyWhereItsBoardNeedsIt()
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/rightBarContent/btnRank");
            m_session.Frames(20);
            m_session.Click("PanelRankList2/TabGroup/HeroRank");
            m_session.Frames(20);
            try
            {
                string screen = m_session.Screen();
                Assert.DoesNotContain("fliterHero", screen);
                Assert.Contains("txtMyScore \"My level:" + PlayerSystem.roleData.level + "\"", screen);
            }
            finally
            {
                m_session.Click("PanelRankList2/TabGroup/MatchRank");
                m_session.Frames(20);
                m_session.Click("PanelRankList2/btnBack");
                m_session.Frames(10);
            }
        }

        // The rank score board ranks the players by rank score, each row with its score's tier; another
        // player's ladder win (15) puts him above the player.
        [Fact]
        public void RankScoreBoardShowsScoresWithTiers()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            Assert.True(me.data.honor < 15);
            lock (m_session.Server.World)
                if (m_session.Server.World.FindByName("Ranked1") == null)
                    m_session.Server.World.Create("acct_Ranked1", "Ranked1");
            using (RawPlayer other = new RawPlayer(m_session, "acct_Ranked1"))
            {
                other.Send("tos_player_start_match", "match_type", "pvp_4", "rules", new[] { "ow" });
                Assert.NotNull(other.WaitFor("toc_fight_enter"));
                other.Send("tos_player_gm", "cmd", "end_fight");
                Assert.NotNull(other.WaitFor("toc_fight_game_result"));
            }
            m_session.Click("PanelMain2/count/rightBarContent/btnRank");
            m_session.Frames(20);
            m_session.Click("PanelRankList2/RankLists/content/ItemRankList2");
            m_session.Frames(20);
            string screen = m_session.Screen();
            Assert.Contains("txtMyScore \"My Honor:" + me.data.honor + "\"", screen);
            Assert.Matches("Text \"Ranked1\"\\s+acPoint \"15-Bronze1\"[\\s\\S]*Text \"" + me.data.name + "\"\\s+acPoint \"" + me.data.honor + "-Bronze1\"", screen);
            m_session.Click("PanelRankList2/btnBack");
            m_session.Frames(10);
        }

        // A row's menu views the career of the player on that row, by his id: he renamed after the page came.
        [Fact]
        public void RowMenuViewsTheCareerOfTheRowsPlayer()
        {
            m_session.LogIn();
            lock (m_session.Server.World)
                if (m_session.Server.World.FindByName("T16Rich") == null)
                    m_session.Server.World.Create("acct_T16Rich", "T16Rich");
            using (RawPlayer other = new RawPlayer(m_session, "acct_T16Rich"))
            {
                other.Send("tos_player_gm", "cmd", "add_money COIN 100000000");
                m_session.Click("PanelMain2/count/rightBarContent/btnRank");
                m_session.Frames(20);
                m_session.Click("PanelRankList2/RankLists/content/ItemRankList1");
                m_session.Frames(20);
                Assert.Contains("Text \"T16Rich\"", m_session.Screen());
                other.Send("tos_player_rename", "name", "T16Renamed");
                Assert.NotNull(other.WaitFor("toc_player_rename"));
            }
            m_session.Click("PanelRankList2/RankItems/content/ItemRankLine0");
            m_session.Frames(10);
            m_session.Click("PanelPopMenu/popMenu/content/lookCareer");
            m_session.Frames(30);
            string screen = m_session.Screen();
            Assert.Contains("PanelCareerInfo", screen);
            Assert.Contains("\"T16Renamed\"", screen);
            m_session.Click("PanelCareerInfo/btnback");
            m_session.Frames(10);
            m_session.Click("PanelRankList2/btnBack");
            m_session.Frames(10);
        }

        // A finished season (ConfigRankSeason) brings its reward screen; the reward is taken and
        // the next season's screen follows. Its honor reset came with the login, whose check showed last season's rank.
        [Fact]
        public void FinishedSeasonRewardIsTaken()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            Assert.Contains("reset:1", me.taken);
            Assert.Matches("PanelRankLevelLastSeason\\s+btnNext \\[button\\]\\s+rankLevel\\s+Image\\s+Text \"Bronze1\"", m_session.LoginScreen);
            // The hall asks for the season reward each time it shows, as it did at login.
            NetClient.Send(new tos_player_season_reward());
            m_session.Frames(10);
            Assert.True(UIManager.IsOpen<PanelSeasonReward>());
            Assert.Contains("seasonDuration \"Season Period: 2023.11-2026.09\"", m_session.Screen());
            int before = MissionTests.Count(m_session, 5001);
            m_session.Click("PanelSeasonReward/bg/btnReceive");
            m_session.Frames(20);

            Assert.Contains("season:1", me.taken);
            Assert.Equal(before + 1, MissionTests.Count(m_session, 5001));
            Assert.False(UIManager.IsOpen<PanelSeasonReward>());
            Assert.Contains("seasonDuration \"Season Period: 2026.09-2033.05\"", m_session.Screen());
            while (UnityEngine.GameObject.Find("PanelRewardItemTipsWithEffect/sure") != null)
            {
                m_session.Click("PanelRewardItemTipsWithEffect/sure");
                m_session.Frames(5);
            }
            m_session.Click("PanelSeasonBegin/bg/btnBegin");
            m_session.Frames(5);
            Assert.False(UIManager.IsOpen<PanelSeasonBegin>());
        }
    }
}
