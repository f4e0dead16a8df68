extern alias server;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class CareerTests
    {
        readonly Session m_session;

        public CareerTests(Session session) { m_session = session; }

        // The hall's head opens the career overview with the role's name, id, level and
        // battle count from the server; its portrait opens the icon picker, and the chosen icon is
        // saved on the server.
        [Fact]
        public void CareerShowsTheRoleAndChangesItsIcon()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            m_session.Click("PanelHall/head");
            m_session.Frames(30);
            string screen = m_session.Screen();
            Assert.Contains("Name \"" + me.data.name + "\"", screen);
            Assert.Contains("Text \"" + me.id + "\"", screen);
            Assert.Contains("Level \"Level" + me.data.level + "\"", screen);
            Assert.Matches("ItemFightTimes\\s+Val \"" + me.matchCount + "\"", screen);

            int icon = me.data.icon == 3 ? 2 : 3;
            m_session.Click("PanelCareerOverall/Left/Overall/Icon");
            m_session.Frames(20);
            m_session.Click("PanelChangeRoleIcon/background/HeadIconGo/icon_list/content/" + icon);
            m_session.Click("PanelChangeRoleIcon/background/HeadIconGo/btnOk");
            m_session.Frames(20);
            Assert.Equal(icon, me.data.icon);
            Assert.Equal(icon, PlayerSystem.roleData.icon);

            m_session.Click("PanelCareerInfo/btnback");
            m_session.Frames(10);
            Assert.DoesNotContain("PanelCareerInfo", m_session.Screen());
        }

        // A quick match played shows in the career: its hero (Medic) in the quick matches' hero stats and the
        // battle, won, at the head of the history as a quick match.
        [Fact]
        public void PlayedBattleFillsHeroStatsAndHistory()
        {
            MissionTests.PlayQuickMatch(m_session);
            m_session.Click("PanelHall/head");
            m_session.Frames(30);
            try
            {
                m_session.Click("PanelCareerInfo/TitleList/ScrollDataGrid/Title/ToggleHeroData");
                m_session.Frames(20);
                Assert.Matches("Label \"Quick Start\"\\s+HeroesStat\\s+Content\\s+ItemHeroStat0[\\s\\S]*Icon\\s+Name \"Medic\"", m_session.Screen());
                m_session.Click("PanelCareerInfo/TitleList/ScrollDataGrid/Title/ToggleBattleHistory");
                m_session.Frames(20);
                Assert.Matches("render0\\s+txt_result \"<color=#00ff20>Win</color>\"[^\\n]*\\n(?:\\s+[^\\n]*\\n)*?\\s+txt_time \"Match Game", m_session.Screen());
            }
            finally
            {
                m_session.Click("PanelCareerInfo/btnback");
                m_session.Frames(10);
            }
        }

        // A battle the player ends as its best (the play of the game) counts on the honour screen's MVP badge,
        // and another player asking about him is told the same count.
        [Fact]
        public void BattleAsItsBestCountsOnTheMvpBadge()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            int mvps = me.mvpCount + 1;
            MissionTests.PlayQuickMatch(m_session);
            m_session.Click("PanelHall/head");
            m_session.Frames(30);
            try
            {
                m_session.Click("PanelCareerInfo/TitleList/ScrollDataGrid/Title/ToggleHonorInfo");
                m_session.Frames(20);
                Assert.Contains("txt_num \"MVP " + mvps + "/1\"", m_session.Screen());
            }
            finally
            {
                m_session.Click("PanelCareerInfo/btnback");
                m_session.Frames(10);
            }
            lock (m_session.Server.World)
                if (m_session.Server.World.FindByName("T21Viewer") == null)
                    m_session.Server.World.Create("acct_T21Viewer", "T21Viewer");
            using (RawPlayer other = new RawPlayer(m_session, "acct_T21Viewer"))
            {
                other.Send("tos_player_view_honor_badge", "player_id", me.id);
                server::p_honor_badge_info mvp = ((server::p_honor_badge_info[])RawPlayer.Field(other.WaitFor("toc_player_view_honor_badge"), "infos"))[0];
                Assert.Equal(("mvp", mvps), (mvp.reason, mvp.times));
                // his own count is not shown on the career of a player without a badge, and that player's hidden
                // friend card tab is back on his own career after
                other.Send("tos_player_chat", "channel", 1, "msg", "t21 look me up");
                Assert.NotNull(other.WaitFor("toc_player_chat_msg", "msg", "t21 look me up"));
                m_session.Frames(20);
                m_session.Click("PanelMain2/PanelChat");
                m_session.Frames(20);
                m_session.Click("PanelChatSmall/frame/chat_info/content/ItemChat(Clone)/head");
                m_session.Frames(10);
                m_session.Click("PanelPopMenu/dropList/content/LOOKUP");
                m_session.Frames(30);
                m_session.Click("PanelCareerInfo/TitleList/ScrollDataGrid/Title/ToggleHonorInfo");
                m_session.Frames(20);
                string screen = m_session.Screen();
                m_session.Click("PanelCareerInfo/btnback");
                m_session.Frames(10);
                Assert.Contains("txt_num \"MVP 0/1\"", screen);
                Assert.DoesNotContain("ToggleFriendCard", screen);
                if (Player.Host.Find("PanelChatSmall/frame/btnClose") != null)
                {
                    m_session.Click("PanelChatSmall/frame/btnClose");
                    m_session.Frames(10);
                }
                m_session.Click("PanelHall/head");
                m_session.Frames(30);
                screen = m_session.Screen();
                m_session.Click("PanelCareerInfo/btnback");
                m_session.Frames(10);
                Assert.Contains("ToggleFriendCard", screen);
            }
        }

        // The overview's Mode pick shows on its caption, though the overview rebuilds the options on the pick.
        [Fact]
        public void ModePickShowsOnTheCaption()
        {
            m_session.LogIn();
            m_session.Click("PanelHall/head");
            m_session.Frames(30);
            try
            {
                Assert.True(Player.Host.Pick("PanelCareerInfo/PanelCareerOverall/Right/Mode", 1, m_session.Output), m_session.Output.ToString());
                m_session.Frames(10);
                Assert.Matches("Mode\\s+Label \"Rank Competition\"", m_session.Screen());
            }
            finally
            {
                Player.Host.Pick("PanelCareerInfo/PanelCareerOverall/Right/Mode", 0, m_session.Output);
                m_session.Click("PanelCareerInfo/btnback");
                m_session.Frames(10);
            }
        }

        // The shop's hero screen has a badge tab, which shows the badge (talent) view it preloads.
        [Fact]
        public void BadgeTabOpensTheBadgeScreen()
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/downBarContent/btnShop");
            m_session.Frames(30);
            // The shop opens on its hero list, or on the hero last shown; a hero's screen holds the tab bar.
            if (UnityEngine.GameObject.Find("PanelHeroList/ScrollDataGrid/content/item0") != null)
            {
                m_session.Click("PanelHeroList/ScrollDataGrid/content/item0");
                m_session.Frames(20);
            }
            m_session.Click("PanelShop/count/tabbar/badge");
            m_session.Frames(20);
            string screen = m_session.Screen();
            Assert.Contains("txtCurRankLevel \"Recruit\"", screen);
            Assert.Contains("txtActiveCondition \"Condition\\nWin 1 game\"", screen);
            m_session.Click("PanelBadge/btnBack");
            m_session.Frames(10);
        }
    }
}
