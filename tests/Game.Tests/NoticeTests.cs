extern alias server;
using Xunit;

namespace Game.Tests
{
    // Notices and tips: the update bulletin and the tip that a level opens a feature.
    [Collection("game")]
    public class NoticeTests
    {
        readonly Session m_session;

        public NoticeTests(Session session) { m_session = session; }

        // Reaching a level that ConfigUIOpen names pops the level-open tip with that row's text.
        [Fact]
        public void LevelUpShowsTheLevelOpenTip()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            int level = me.data.level;
            me.data.level = PlayerSystem.roleData.level = 4;
            // Any GM command sends the list again, now offering "level 5".
            GmTests.Run(m_session, "money", "add_money COIN 10000");
            GmTests.Run(m_session, "role", "level 5");
            Assert.Equal(5, PlayerSystem.roleData.level);
            Assert.True(UIManager.IsOpen<PanelLevelOpenTip>());
            Assert.Contains("txt_des \"Ranked match opens at Lv.5\"", m_session.Screen());
            m_session.Click("PanelLevelOpenTip/btnClose");
            m_session.Frames(2);
            Assert.False(UIManager.IsOpen<PanelLevelOpenTip>());
            me.data.level = PlayerSystem.roleData.level = System.Math.Max(level, 5);
        }

        // The event screen's announcement tab opens the bulletin, announcement 1 with its escaped line
        // breaks made real.
        [Fact]
        public void BulletinOpensFromTheAnnouncementTab()
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/rightBarContent/btnEvent");
            m_session.Frames(20);
            m_session.Click("PanelEvent/tab/Announcement");
            m_session.Frames(20);
            string screen = m_session.Screen();
            Assert.True(UIManager.IsOpen<PanelUpdateBulitin>());
            Assert.Contains("label \"Update notes\"", screen);
            Assert.Contains("title \"Update notes\"", screen);
            Assert.Equal("New heroes\nNew maps", UnityEngine.GameObject.Find("PanelUpdateBulitin/scroll/content").GetComponent<UnityEngine.UI.Text>().text);
            m_session.Click("PanelEvent/bg/close");
            m_session.Frames(5);
        }
    }
}
