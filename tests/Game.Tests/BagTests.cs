extern alias server;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // Job 6: the bag (the main hall's bag button) lists the player's items; picking one shows it, and selling it
    // through the sell panel takes the item and pays its sell price.
    [Collection("game")]
    public class BagTests
    {
        readonly Session m_session;

        public BagTests(Session session) { m_session = session; }

        [Fact]
        public void BagShowsAnItemAndSellingItPaysItsPrice()
        {
            m_session.LogIn();
            GmTests.Run(m_session, "item", "add_item 5001 1");
            server::GameServer.Player me = MallTests.Me(m_session);
            int cards = MallTests.Count(m_session, 5001), coin = me.data.coin;
            m_session.Click("count/downBarContent/btnBag");
            m_session.Frames(30);
            string screen = m_session.Screen();
            Match cell = Regex.Match(screen, "(Render\\d*)\\s[^\\n]*\\n(?:\\s+(?!Render)\\S[^\\n]*\\n)*?\\s+\\w+ \"Rename Card\"");
            Assert.True(cell.Success, screen);
            m_session.Click("itemScroll/itemContent/" + cell.Groups[1].Value);
            m_session.Frames(10);
            screen = m_session.Screen();
            Assert.Contains("itemName_txt \"Rename Card\"", screen);
            Assert.Contains("itemNum_txt \"" + cards + "\"", screen);
            Assert.Contains("itemPrice_txt \"100\"", screen);

            m_session.Click("itemGo/btn/btnSell");
            m_session.Frames(20);
            m_session.Click("PanelItemSell/okBtn");
            m_session.Frames(30);
            Assert.Equal(cards - 1, MallTests.Count(m_session, 5001));
            Assert.Equal(coin + 100, me.data.coin);
            Assert.Equal(coin + 100, PlayerSystem.roleData.coin);
            m_session.Click("PanelBag/btnBack");
            m_session.Frames(20);
        }
    }
}
