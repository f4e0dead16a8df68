extern alias server;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class ShareTests
    {
        readonly Session m_session;

        public ShareTests(Session session) { m_session = session; }

        // The share page shows the share coins the server counts for the role; without a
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

        // The share mall lists its share-coin goods under each of its tabs, and sells them for the
        // share coins the server holds (the GM panel gives some).
        [Fact]
        public void ShareMallListsItsGoodsByTypeAndSellsThemForShareCoins()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            GmTests.Run(m_session, "money", "add_money SHAREDCOIN 100");
            int coins = me.data.sharedcoin, cards = MissionTests.Count(m_session, 5006);
            m_session.Click("PanelMain2/count/rightBarContent/btnShare");
            m_session.Frames(20);
            m_session.Click("PanelShare/malltabgroup/content/tabMall");
            m_session.Frames(20);
            Assert.Matches("ItemHeroOrSkin0\\s+HeroIcon\\s+Text \"Sniper\"", m_session.Screen());
            string[][] tabs = { new[] { "tabskin", "Sniper Nightfall" }, new[] { "tabWeapon", "Sniper Rifle Inferno" }, new[] { "tabRune", "Attack Chip" } };
            foreach (string[] tab in tabs)
            {
                m_session.Click("PanelShare/PanelShareMall/mall/content/" + tab[0]);
                m_session.Frames(10);
                Assert.Matches("ItemHeroOrSkin0\\s+HeroIcon\\s+Text \" <color=cyan>" + tab[1] + "</color>\"", m_session.Screen());
            }
            // The other goods: the Sniper trial card, drawn and bought as its hero's good.
            m_session.Click("PanelShare/PanelShareMall/mall/content/tabOther");
            m_session.Frames(10);
            m_session.Click("PanelShare/PanelShareMall/mallgrid/content/ItemHeroOrSkin0/Buybtn");
            m_session.Frames(10);
            m_session.Click("PanelBuyHero/btnGrid/content/itemBuy0");
            m_session.Frames(10);
            Assert.Contains("Spend 10Share Coin", m_session.Screen());
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
            Assert.Equal(coins - 10, me.data.sharedcoin);
            Assert.Equal(cards + 1, MissionTests.Count(m_session, 5006));
            Assert.Contains("sharecoin \"" + (coins - 10) + "\"", m_session.Screen());
            m_session.Click("PanelRewardItemTipsWithEffect/sure");
            m_session.Frames(10);
            m_session.Click("PanelShare/back");
            m_session.Frames(10);
        }
    }
}
