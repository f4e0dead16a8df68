extern alias server;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class LotteryTests
    {
        readonly Session m_session;

        public LotteryTests(Session session) { m_session = session; }

        // The mall's lottery (open from level 8): one gold draw is paid, its prize given and shown.
        [Fact]
        public void GoldDrawPaysAndGivesAPrize()
        {
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            // The level is saved so the finally block can restore it.
            int level = me.data.level;
            // Level 8 opens the lottery, and 100 coin covers one gold draw.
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
                // Values taken just before the draw, to compare with after it.
                int coin = me.data.coin, points = me.lotteryPoints, stones = MissionTests.Count(m_session, 5005), cards = MissionTests.Count(m_session, 5211);
                m_session.Click("Sprize_1/BtnBuyOne");
                m_session.Frames(10);
                m_session.Click("PanelTip/background/btnOk");
                m_session.Frames(300);

                // One gold draw costs 100 coin, adds 1 lottery point and one item 5211. Stones are
                // only checked to rise.
                Assert.Equal(coin - 100, me.data.coin);
                Assert.Equal(points + 1, me.lotteryPoints);
                Assert.True(MissionTests.Count(m_session, 5005) > stones);
                Assert.Equal(cards + 1, MissionTests.Count(m_session, 5211));
                Assert.Contains("PanelLotterShowReward", m_session.Screen());
                m_session.Click("PanelLotterShowReward/close");
                m_session.Frames(10);
            }
            finally
            {
                // The lottery panel is hidden through UIManager, not by a click, so it closes
                // whichever step failed.
                UIManager.HidePanel<PanelLottery>();
                m_session.Click("PanelMall/back");
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
            }
        }

        // The lottery's 10-point box, clicked with fewer points, shows its reward and how many draws are missing.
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
                // The box needs 10 points. With fewer, the click shows the preview instead of
                // claiming.
                Assert.True(me.lotteryPoints < 10);
                m_session.Click("PanelLottery/frame/awardObj/boxObj/box0");
                m_session.Frames(10);
                string screen = m_session.Screen();
                // The missing count is 10 minus the points. For example, 3 points shows "Buy 7
                // more".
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

        // A won battle adds a crown (up to the box's three) and a win box; the box unlocks into its hour and
        // opens at once for the GM's vouchers.
        [Fact]
        public void WonBattleAddsACrownAndAWinBoxOpenedForVouchers()
        {
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            // Crowns before the match, to compare with after it.
            int level = me.data.level, crowns = Singleton<TimerBoxDataMgr>.Instance.CrownBoxInfo.crown_count;
            // the hall shows the win boxes from level 8
            NetClient.Send(new tos_player_gm { cmd = "level 8" });
            m_session.Frames(10);
            try
            {
                MissionTests.PlayQuickMatch(m_session);
                m_session.Frames(30);
                // Crowns stop at 3. For example, 1 becomes 2, and 3 stays 3.
                Assert.Equal(crowns < 3 ? crowns + 1 : 3, Singleton<TimerBoxDataMgr>.Instance.CrownBoxInfo.crown_count);

                GmTests.Run(m_session, "money", "add_money VOUNCH 1000");
                int vounch = me.data.vounch;
                // This finds a locked box whose unlock takes "1 hr ". With no match,
                // Groups[1].Value is empty, which the next line checks.
                string box = Regex.Match(m_session.Screen(), "(box_tpl\\d)\\s+locked\\s+txt_need_time \"1 hr \"").Groups[1].Value;
                Assert.True(box != "", m_session.Screen());
                m_session.Click("PanelWinBox/ScrollDataGrid/content/contentGrid/" + box);
                m_session.Frames(10);
                m_session.Click("show_tip/content/locked/btn_unlocking");
                m_session.Frames(30);
                // After unlocking, the box shows opening with 59 minutes left. It is matched again
                // instead of reusing the earlier name.
                Match opening = Regex.Match(m_session.Screen(), "(box_tpl\\d)\\s+opening\\s+txt_time\\s+num_min \"59\"");
                Assert.True(opening.Success, m_session.Screen());
                m_session.Click("PanelWinBox/ScrollDataGrid/content/contentGrid/" + opening.Groups[1].Value);
                m_session.Frames(10);
                m_session.Click("show_tip/content/opening/btn_open");
                m_session.Frames(30);

                // Opening the box before its hour is up costs 6 vouchers here. For example, 1000
                // becomes 994.
                Assert.Equal(vounch - 6, me.data.vounch);
                Assert.Contains("PanelRewardItemTipsWithEffect", m_session.Screen());
                // Once opened, no box is left in the opening state.
                Assert.DoesNotMatch("box_tpl\\d\\s+opening", m_session.Screen());
                m_session.Click("PanelRewardItemTipsWithEffect/sure");
                m_session.Frames(10);
            }
            finally
            {
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
            }
        }
    }
}
