extern alias server;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class LotteryTests
    {
        readonly Session m_session;

        public LotteryTests(Session session) { m_session = session; }

        // Job 8: the mall's lottery (open from level 8): one gold draw is paid, its prize given and shown.
        [Fact]
        public void GoldDrawPaysAndGivesAPrize()
        {
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            int level = me.data.level;
            NetClient.Send(new tos_player_gm { cmd = "level 8" });
            NetClient.Send(new tos_player_gm { cmd = "add_money COIN 100" });
            m_session.Frames(10);
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            try
            {
                m_session.Click("mallbg/malltabgroup/content/tabChoujiang");
                m_session.Frames(30);
                Assert.Contains("textName \"Upgrade Stone x14\"", m_session.Screen());
                int coin = me.data.coin, points = me.lotteryPoints, stones = MissionTests.Count(m_session, 5002), cards = MissionTests.Count(m_session, 5211);
                m_session.Click("Sprize_1/BtnBuyOne");
                m_session.Frames(10);
                m_session.Click("PanelTip/background/btnOk");
                m_session.Frames(300);

                Assert.Equal(coin - 100, me.data.coin);
                Assert.Equal(points + 1, me.lotteryPoints);
                Assert.True(MissionTests.Count(m_session, 5002) > stones);
                Assert.Equal(cards + 1, MissionTests.Count(m_session, 5211));
                Assert.Contains("PanelLotterShowReward", m_session.Screen());
                m_session.Click("PanelLotterShowReward/close");
                m_session.Frames(10);
            }
            finally
            {
                UIManager.HidePanel<PanelLottery>();
                m_session.Click("PanelMall/back");
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
            }
        }

        // Job 8: the lottery's 10-point box, clicked with fewer points, shows its reward and how many draws are missing.
        [Fact]
        public void PointsBoxShowsItsReward()
        {
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            int level = me.data.level;
            NetClient.Send(new tos_player_gm { cmd = "level 8" });
            m_session.Frames(10);
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            try
            {
                m_session.Click("mallbg/malltabgroup/content/tabChoujiang");
                m_session.Frames(30);
                Assert.True(me.lotteryPoints < 10);
                m_session.Click("PanelLottery/frame/awardObj/boxObj/box0");
                m_session.Frames(10);
                string screen = m_session.Screen();
                Assert.Contains("Buy <color=#FFC300>" + (10 - me.lotteryPoints) + "</color> more to get this reward", screen);
                Assert.Matches("count_txt \"10\"\\s+name \"Upgrade Stone\"", screen);
                m_session.Click("PanelLotteryAdditional/close");
                m_session.Frames(10);
            }
            finally
            {
                UIManager.HidePanel<PanelLottery>();
                m_session.Click("PanelMall/back");
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
            }
        }

        bool WaitFor(string text, int rounds = 40)
        {
            for (int i = 0; i < rounds && !m_session.Screen().Contains(text); i++)
                m_session.Frames(50);
            return m_session.Screen().Contains(text);
        }

        // Job 8: a won battle puts a win box in the main hall's box slots (from level 8); it is unlocked, then
        // opened at once for vouchers, and gives its rewards.
        [Fact]
        public void WinBoxIsOpened()
        {
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            int level = me.data.level;
            NetClient.Send(new tos_player_gm { cmd = "level 8" });
            NetClient.Send(new tos_player_gm { cmd = "add_money VOUNCH 10" });
            m_session.Frames(10);
            UIManager.HidePanel<PanelLevelOpenTip>();
            try
            {
                ConfigMallLine hero = System.Array.Find(ConfigManager.GetConfig<ConfigMall>().m_dataArr, l => l.SubType == "HERO");
                GmTests.Run(m_session, "item", "add_item " + hero.ItemId + " 1");
                m_session.Click("PanelMain2/count/btnPVP");
                Assert.True(WaitFor("PanelSelectHero"), m_session.Screen());
                m_session.Click("PanelSelectHero/count/Heros/content/btnHero" + hero.HeroId);
                m_session.Frames(20);
                m_session.Click("PanelSelectHero/count/btnOK");
                Assert.True(WaitFor("PanelSBattle"), m_session.Screen());
                GmTests.Run(m_session, "fight", "end_fight");
                Assert.True(WaitFor("LeaveGame"), m_session.Screen());
                m_session.Click("PanelRaise/Top/LeaveGame");
                Assert.True(WaitFor("PanelMain2"), m_session.Screen());
                m_session.Frames(20);

                System.Text.RegularExpressions.Match box = System.Text.RegularExpressions.Regex.Match(m_session.Screen(), "(box_tpl\\d)\\s+locked\\s+txt_need_time \"60 hr \"\\s+box_icon\\s+txt_box_name \"Win Box\"");
                Assert.True(box.Success, m_session.Screen());
                string slot = "PanelMain2/PanelWinBox/ScrollDataGrid/content/contentGrid/" + box.Groups[1].Value;
                int index = int.Parse(box.Groups[1].Value.Substring(7)), vounch = me.data.vounch, stones = MissionTests.Count(m_session, 5002);
                m_session.Click(slot);
                m_session.Frames(10);
                m_session.Click("PanelWinBox/show_tip/content/locked/btn_unlocking");
                m_session.Frames(20);
                Assert.Equal(2, me.winBoxes[index].box_status);
                m_session.Click(slot);
                m_session.Frames(10);
                m_session.Click("PanelWinBox/show_tip/content/opening/btn_open");
                m_session.Frames(30);
                // 60 minutes left at one voucher for each 10 minutes
                Assert.Equal(vounch - 6, me.data.vounch);
                Assert.Equal(stones + 5, MissionTests.Count(m_session, 5002));
                Assert.Equal(0, me.winBoxes[index].box_status);
                Assert.Contains("PanelRewardItemTipsWithEffect", m_session.Screen());
            }
            finally
            {
                UIManager.HidePanel<PanelRewardItemTipsWithEffect>();
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
                UIManager.HidePanel<PanelLevelOpenTip>();
            }
        }
    }
}
