extern alias server;
using Xunit;

namespace Game.Tests
{
    // The recharge screen (the hall's cash button) lists the recharge offers; with the payment stand-in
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
            // Baselines for everything a completed payment would raise.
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
            // The client's copy must not show a grant either.
            Assert.Equal(diamond, PlayerSystem.roleData.diamond);

            m_session.Click("PanelRecharge/vipBtn");
            m_session.Frames(40);
            screen = m_session.Screen();
            Assert.Contains("PanelVip", screen);
            // VIP 1 and its rename-card gift must be listed.
            Assert.Contains("Text \"VIP 1\"", screen);
            Assert.Contains("Text \"Rename Card\"", screen);
            m_session.Click("PanelVip/btnback");
            m_session.Frames(20);
            m_session.Click("PanelRecharge/btnback");
            m_session.Frames(20);
            // Both screens must be gone, not just the VIP one.
            Assert.DoesNotContain("PanelRecharge", m_session.Screen());
        }

        // The recharge and VIP screens' rule buttons show the VIP rule's text (ConfigRuleIntro vip_tips).
        [Fact]
        public void RuleButtonsShowTheVipRule()
        {
            m_session.LogIn();
            m_session.Click("PanelHall/Cash");
            m_session.Frames(40);
            m_session.Click("PanelRecharge/rule");
            m_session.Frames(10);
            string recharge = m_session.Screen();
            // Each rule tip is closed before the next button is used.
            m_session.Click("PanelTipMulText/background/btnOk");
            m_session.Click("PanelRecharge/vipBtn");
            m_session.Frames(40);
            m_session.Click("PanelVip/rule");
            m_session.Frames(10);
            string vip = m_session.Screen();
            m_session.Click("PanelTipMulText/background/btnOk");
            m_session.Click("PanelVip/btnback");
            m_session.Frames(20);
            m_session.Click("PanelRecharge/btnback");
            m_session.Frames(20);
            // Only the recharge tip's text is checked; for the VIP tip, only its title.
            Assert.Matches("PanelTipMulText\\s+background\\s+title \"VIP Rules\"\\s+Text \"Top up to raise your VIP level", recharge);
            Assert.Matches("PanelTipMulText\\s+background\\s+title \"VIP Rules\"", vip);
        }

        // The hall's first-pay button opens the first top-up gift (event 1607) with its pay button, which
        // leads to recharge packs that stay unpaid; the events list the accumulated top-up page, nothing reached.
        [Fact]
        public void FirstPayAndAccumulatedTopUpPagesOpenUnpaid()
        {
            m_session.LogIn();
            server::GameServer.Player me = MallTests.Me(m_session);
            int diamond = me.data.diamond, paid = me.data.pay_money, coin = me.data.coin;
            m_session.Click("PanelMain2/count/btnFirstPay");
            m_session.Frames(30);
            string screen = m_session.Screen();
            // With nothing paid, the gift offers paying, not taking.
            Assert.Contains("btn_pay", screen);
            Assert.DoesNotContain("btn_get", screen);
            m_session.Click("PanelFirstPay/frame/btn_pay");
            m_session.Frames(30);
            // Both packs are tried; neither may grant anything.
            m_session.Click("PanelRecharge/recharge_view/good_list/content/Render0");
            m_session.Frames(30);
            m_session.Click("PanelRecharge/recharge_view/good_list/content/Render1");
            m_session.Frames(30);
            m_session.Click("PanelRecharge/btnback");
            m_session.Frames(20);
            Assert.Equal(diamond, me.data.diamond);
            Assert.Equal(paid, me.data.pay_money);
            // the first top-up gift is refused while nothing was paid
            NetClient.Send(new tos_player_take_event_reward { event_id = 1607 });
            m_session.Frames(20);
            Assert.Equal(coin, me.data.coin);

            m_session.Click("PanelMain2/count/rightBarContent/btnEvent");
            m_session.Frames(30);
            m_session.Click("PanelEvent/title/group/content/accumulative_recharge");
            m_session.Frames(30);
            screen = m_session.Screen();
            m_session.Click("PanelEvent/bg/close");
            m_session.Frames(10);
            Assert.Contains("PanelAccumulativeRecharge", screen);
            Assert.Contains("title \"Top up 60 diamonds\"", screen);
            // Nothing accumulated toward the 60 diamonds.
            Assert.Contains("recharge \"0/60\"", screen);
            Assert.Contains("btn_recharge", screen);
        }
    }
}
