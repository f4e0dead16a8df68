extern alias server;
using Xunit;

namespace Game.Tests
{
    // Job 5: the recharge screen (the hall's cash button) lists the recharge offers; with the payment stand-in
    // unpaid, a recharge attempt grants nothing; the VIP screen shows the VIP levels and their gifts.
    [Collection("game")]
    public class RechargeTests
    {
        readonly Session m_session;

        public RechargeTests(Session session) { m_session = session; }

        [Fact]
        public void UnpaidRechargeGrantsNothingAndVipShowsItsLevels()
        {
            m_session.LogIn();
            server::GameServer.Player me = MallTests.Me(m_session);
            int diamond = me.data.diamond, paid = me.data.pay_money, vounch = me.data.vounch_cost;
            m_session.Click("PanelHall/Cash");
            m_session.Frames(40);
            string screen = m_session.Screen();
            Assert.Contains("name \"300 Diamonds\"", screen);
            Assert.Contains("cost \"$4.99\"", screen);

            m_session.Click("PanelRecharge/recharge_view/good_list/content/Render1");
            m_session.Frames(60);
            Assert.Equal(diamond, me.data.diamond);
            Assert.Equal(paid, me.data.pay_money);
            Assert.Equal(vounch, me.data.vounch_cost);
            Assert.Equal(diamond, PlayerSystem.roleData.diamond);

            m_session.Click("PanelRecharge/vipBtn");
            m_session.Frames(40);
            screen = m_session.Screen();
            Assert.Contains("PanelVip", screen);
            Assert.Contains("Text \"VIP 1\"", screen);
            Assert.Contains("Text \"Rename Card\"", screen);
            m_session.Click("PanelVip/btnback");
            m_session.Frames(20);
            m_session.Click("PanelRecharge/btnback");
            m_session.Frames(20);
            Assert.DoesNotContain("PanelRecharge", m_session.Screen());
        }
    }
}
