extern alias server;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Every class in the "game" collection shares one Session, so each test puts back the role's
    /// level and the main panel when it ends.
    /// </summary>
    [Collection("game")]
    public class RuneTests
    {
        readonly Session m_session;

        public RuneTests(Session session) { m_session = session; }

        static int Chips(Session session)
        {
            // The chip count used here is the sum of items 7001, 7002 and 7003.
            return MissionTests.Count(session, 7001) + MissionTests.Count(session, 7002) + MissionTests.Count(session, 7003);
        }

        // The chip shop's gold draw (chips open at level 10): paid, a chip given and shown.
        [Fact]
        public void GoldChipDrawPaysAndGivesAChip()
        {
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            // Kept so the finally block can set the role back to the level it had before the test.
            int level = me.data.level;
            NetClient.Send(new tos_player_gm { cmd = "level 10" });
            NetClient.Send(new tos_player_gm { cmd = "add_money COIN 2000" });
            m_session.Frames(10);
            m_session.Click("count/downBarContent/btnRune");
            m_session.Frames(30);
            try
            {
                m_session.Click("frame/group/content/RuneShop");
                m_session.Frames(30);
                m_session.Click("bottomObj/btnchouqu");
                m_session.Frames(30);
                // Read only after the shop and draw panel are open, so the asserts see just the
                // cost and gain of the one draw.
                int coin = me.data.coin, chips = Chips(m_session);
                m_session.Click("PanelRuneLottery/btnGlodOneTimes");
                // The long wait gives the draw time to finish and the reward panel time to show
                // before the asserts.
                m_session.Frames(150);

                Assert.Equal(coin - 2000, me.data.coin);
                Assert.Equal(chips + 1, Chips(m_session));
                Assert.Contains("PanelGetItemSimple", m_session.Screen());
            }
            finally
            {
                // The finally block runs even when an assert fails, so the next test starts from
                // the main panel.
                UIManager.HidePanel("PanelGetItemSimple");
                UIManager.HidePanel<PanelLevelOpenTip>();
                UIManager.ShowPanel<PanelMain2>();
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
            }
        }

        // The chip slot two levels above the role's (slot 11 at level 10) is bought for its ConfigRuneLevel cost.
        [Fact]
        public void ChipSlotIsBought()
        {
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            int level = me.data.level;
            NetClient.Send(new tos_player_gm { cmd = "level 10" });
            // This is exactly the slot's price, which the prompt at the next assert quotes.
            NetClient.Send(new tos_player_gm { cmd = "add_money COIN 1100" });
            m_session.Frames(10);
            UIManager.HidePanel<PanelLevelOpenTip>();
            m_session.Click("count/downBarContent/btnRune");
            m_session.Frames(30);
            try
            {
                int coin = me.data.coin;
                // At level 10 this slot is slot 11, as the prompt text checks.
                m_session.Click("PanelRuneEquip/Left/Red/red_3");
                m_session.Frames(10);
                Assert.Contains("txtContent \"Spend 1100Gold to buy chip slot 11?\"", m_session.Screen());
                m_session.Click("PanelBuyRuneSlot/background/btnBuy");
                m_session.Frames(30);
                Assert.Equal(coin - 1100, me.data.coin);
                Assert.Contains(11, me.runeSlots);
                // After purchase the slot on page 1 is open but holds no chip.
                Assert.Equal(RuneState.EMPTY, RuneDataManager.GetRunePageIndexState(1, 11));
            }
            finally
            {
                UIManager.HidePanel<PanelBuyRuneSlot>();
                UIManager.ShowPanel<PanelMain2>();
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
            }
        }

        // Batch sell of the level-1 chips from the chip shop: each sold for its SellPrice in chip dust; a chip
        // kept in a sale that was closed unsold is sold the next time, as the panel opens again with every chip ticked.
        [Fact]
        public void BatchSellTurnsChipsIntoDust()
        {
            m_session.LogIn();
            server::GameServer.Player me = MissionTests.Me(m_session);
            int level = me.data.level;
            NetClient.Send(new tos_player_gm { cmd = "level 10" });
            // Two level-1 chips make sure the sale has something to sell.
            NetClient.Send(new tos_player_gm { cmd = "add_item 7001 2" });
            m_session.Frames(10);
            m_session.Click("count/downBarContent/btnRune");
            m_session.Frames(30);
            try
            {
                m_session.Click("frame/group/content/RuneShop");
                m_session.Frames(30);
                m_session.Click("bottomObj/btnSell");
                m_session.Frames(30);
                // level 1's list: the chip unticked (kept) and confirmed; level 2's list confirmed; closed unsold
                m_session.Click("itemCount/levelItem0");
                m_session.Click("itemCount/levelItem0/btnBuy");
                m_session.Click("selectRuneObj/ScrollDataGrid/content/runeitem0");
                m_session.Click("selectRuneObj/btnConfirm");
                m_session.Click("itemCount/levelItem1");
                m_session.Click("itemCount/levelItem1/btnBuy");
                m_session.Click("selectRuneObj/btnConfirm");
                m_session.Click("PanelRuneBatchSell/btnClose");
                m_session.Frames(10);
                // opened again: level 1's list, all ticked, confirmed as shown and sold
                m_session.Click("bottomObj/btnSell");
                m_session.Frames(30);
                // Read after the panel opens again, so only the second sale is measured.
                int dust = me.data.rune_chip, chips = Chips(m_session);
                m_session.Click("itemCount/levelItem0");
                m_session.Click("itemCount/levelItem0/btnBuy");
                m_session.Click("selectRuneObj/btnConfirm");
                m_session.Click("selectLevelObj/btnSell");
                m_session.Frames(30);

                // No chip of any of the three ids may be left, so the second sale must include the
                // chip that was kept the first time.
                Assert.Equal(0, Chips(m_session));
                // Each chip sells for 10 dust, so two chips give 20.
                Assert.Equal(dust + 10 * chips, me.data.rune_chip);
                Assert.Contains("Text \"Chip Dust\"", m_session.Screen());
            }
            finally
            {
                UIManager.HidePanel("PanelGetItemSimple");
                UIManager.HidePanel<PanelLevelOpenTip>();
                UIManager.ShowPanel<PanelMain2>();
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
            }
        }
    }
}
