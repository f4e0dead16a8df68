extern alias server;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class ShareTests
    {
        readonly Session m_session;

        public ShareTests(Session session) { m_session = session; }

        // Job 25: the share page shows the share coins the server counts for the role; without a
        // share link from the platform, sharing is refused with a tip.
        [Fact]
        public void SharePageShowsTheServersShareCoinsAndRefusesWithoutALink()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            me.data.sharedcoin += 7;
            m_session.Click("PanelMain2/count/rightBarContent/btnShare");
            m_session.Frames(20);
            Assert.Matches("totalGet\\s+Text \"" + me.data.sharedcoin + "\"", m_session.Screen());

            m_session.Click("PanelShareFriend/btnshare");
            m_session.Frames(5);
            Assert.Contains("Get link unsuccessfully", m_session.Screen());

            m_session.Click("PanelShare/back");
            m_session.Frames(10);
            Assert.DoesNotContain("PanelShare", m_session.Screen());
        }

        // Job 25: the share mall lists its share-coin goods by type: heroes first, then skins.
        [Fact]
        public void ShareMallListsItsGoodsByType()
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/rightBarContent/btnShare");
            m_session.Frames(20);
            m_session.Click("PanelShare/malltabgroup/content/tabMall");
            m_session.Frames(20);
            Assert.Matches("ItemHeroOrSkin0\\s+HeroIcon\\s+Text \"Sniper\"", m_session.Screen());
            m_session.Click("PanelShare/PanelShareMall/mall/content/tabskin");
            m_session.Frames(10);
            Assert.Matches("ItemHeroOrSkin0\\s+HeroIcon\\s+Text \" <color=cyan>Striker Nightfall</color>\"", m_session.Screen());
            m_session.Click("PanelShare/back");
            m_session.Frames(10);
        }
    }
}
