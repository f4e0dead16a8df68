extern alias server;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The bag (the main hall's bag button) lists the player's items; picking one shows it, and selling it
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
            // Counts and coins are read after the add, so the sale compares against a bag that
            // holds the new card.
            int cards = MallTests.Count(m_session, 5001), coin = me.data.coin;
            m_session.Click("count/downBarContent/btnBag");
            m_session.Frames(30);
            string screen = m_session.Screen();
            // Finds the Render cell that holds a "Rename Card" line. The lazy group stops at the
            // next Render line, so group 1 names the cell that holds the text and not an earlier
            // one.
            Match cell = Regex.Match(screen, "(Render\\d*)\\s[^\\n]*\\n(?:\\s+(?!Render)\\S[^\\n]*\\n)*?\\s+\\w+ \"Rename Card\"");
            Assert.True(cell.Success, screen);
            m_session.Click("itemScroll/itemContent/" + cell.Groups[1].Value);
            m_session.Frames(10);
            screen = m_session.Screen();
            Assert.Contains("itemName_txt \"Rename Card\"", screen);
            Assert.Contains("itemNum_txt \"" + cards + "\"", screen);
            // The sell price is 100, so coin must rise by exactly 100 after the sale.
            Assert.Contains("itemPrice_txt \"100\"", screen);

            m_session.Click("itemGo/btn/btnSell");
            m_session.Frames(20);
            m_session.Click("PanelItemSell/okBtn");
            m_session.Frames(30);
            Assert.Equal(cards - 1, MallTests.Count(m_session, 5001));
            Assert.Equal(coin + 100, me.data.coin);
            // Both the server's record and the client's roleData must show the new coin.
            Assert.Equal(coin + 100, PlayerSystem.roleData.coin);
            m_session.Click("PanelBag/btnBack");
            m_session.Frames(20);
        }

        // Using a rename card from the bag renames the role and uses the card up.
        [Fact]
        public void RenameCardIsUsedUp()
        {
            m_session.LogIn();
            GmTests.Run(m_session, "item", "add_item 5001 1");
            server::GameServer.Player me = MallTests.Me(m_session);
            int cards = MallTests.Count(m_session, 5001);
            m_session.Click("count/downBarContent/btnBag");
            m_session.Frames(30);
            Match cell = Regex.Match(m_session.Screen(), "(Render\\d*)\\s[^\\n]*\\n(?:\\s+(?!Render)\\S[^\\n]*\\n)*?\\s+\\w+ \"Rename Card\"");
            Assert.True(cell.Success, m_session.Screen());
            m_session.Click("itemScroll/itemContent/" + cell.Groups[1].Value);
            m_session.Frames(10);
            m_session.Click("itemGo/btn/btnUse");
            m_session.Frames(10);
            m_session.Type("PanelRename/name_txt", "T6Renamed");
            m_session.Click("PanelRename/confirm_btn");
            m_session.Frames(30);
            m_session.Click("PanelBag/btnBack");
            m_session.Frames(20);
            Assert.Equal("T6Renamed", me.data.name);
            Assert.Equal(cards - 1, MallTests.Count(m_session, 5001));
        }

        /// <summary>Asks a player of this name (made if new) as a friend, who agrees; returns him.</summary>
        server::GameServer.Player Befriend(string name)
        {
            m_session.LogIn();
            server::GameServer.World world = m_session.Server.World;
            server::GameServer.Player pal;
            // The world is shared with the server, so lookup and create happen under its lock. The
            // name is reused on reruns instead of making a second player.
            lock (world)
                pal = world.FindByName(name) ?? world.Create("acct_" + name, name);
            // the friend, logged in, agrees to the request
            using (RawPlayer other = new RawPlayer(m_session, pal.account))
            {
                m_session.Click("btnRelation");
                m_session.Frames(20);
                m_session.Click("findBtn");
                m_session.Frames(10);
                m_session.Type("PanelFindFriend/name_txt", name);
                m_session.Click("PanelFindFriend/confirm_btn");
                m_session.Frames(30);
                m_session.Click("PanelFriend/btnback");
                m_session.Frames(10);
                // The friend agrees through the raw protocol; fan_id is this player's id, the one
                // who asked.
                other.Send("tos_player_agree_fan", "fan_id", MallTests.Me(m_session).id);
                Assert.NotNull(other.WaitFor("toc_player_agree_fan"));
            }
            // the friend list is read again when the friends panel opens
            m_session.Click("btnRelation");
            m_session.Frames(30);
            m_session.Click("PanelFriend/btnback");
            m_session.Frames(10);
            return pal;
        }

        // A skin gifted to a friend from the mall is charged to the sender and delivered to the friend.
        [Fact]
        public void GiftToAFriendIsChargedAndDelivered()
        {
            server::GameServer.Player pal = Befriend("T6Pal"), me = MallTests.Me(m_session);
            server::GameServer.World world = m_session.Server.World;
            // The level is kept so the finally block can put it back for the other tests.
            int level = me.data.level;
            // gifting opens at level 10
            NetClient.Send(new tos_player_gm { cmd = "level 10" });
            NetClient.Send(new tos_player_gm { cmd = "add_money DIAMOND 600" });
            m_session.Frames(10);
            // A level-up tip can cover the hall; it is closed so the next clicks reach their
            // buttons.
            if (m_session.Screen().Contains("PanelLevelOpenTip"))
                m_session.Click("PanelLevelOpenTip/btnClose");
            int diamond = me.data.diamond;
            try
            {
                m_session.Click("count/downBarContent/btnMall");
                m_session.Frames(30);
                m_session.Click("malltabgroup/content/tabSkin");
                m_session.Frames(20);
                // When the skin is not listed, the ToggleHas filter is flipped so that it shows.
                if (!m_session.Screen().Contains("Striker Nightfall"))
                {
                    m_session.Click("PanelMallSkin/HeroTab/ToggleHas");
                    m_session.Frames(10);
                }
                m_session.Click(MallTests.Card(m_session.Screen(), " <color=cyan>Striker Nightfall</color>") + "/Buybtn");
                m_session.Frames(20);
                m_session.Click("PanelBuySkin/btnGrid/content/itemSend");
                m_session.Frames(20);
                // Finds the itemfriend row whose lines include name "T6Pal", stopping before the
                // next itemfriend row.
                Match row = Regex.Match(m_session.Screen(), "(itemfriend\\w*)\\n(?:\\s+(?!itemfriend)\\S[^\\n]*\\n)*?\\s+name \"T6Pal\"");
                Assert.True(row.Success, m_session.Screen());
                m_session.Click("PanelSendSkin/friendgrid/content/" + row.Groups[1].Value + "/Button");
                m_session.Frames(10);
                m_session.Click("PanelTip/background/btnOk");
                m_session.Frames(30);
                // The skin costs the 600 diamonds added above.
                Assert.Equal(diamond - 600, me.data.diamond);
                lock (world)
                    Assert.Contains(pal.items, i => i.item_id == 2111);
                Assert.DoesNotContain("PanelSendSkin", m_session.Screen());
            }
            finally
            {
                // Runs even when an assert fails, so the mall is left and the level restored.
                m_session.Click("PanelMall/back");
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
                m_session.Frames(10);
                if (m_session.Screen().Contains("PanelLevelOpenTip"))
                m_session.Click("PanelLevelOpenTip/btnClose");
            }
        }

        // A gift code typed in the login rewards' key page gives its pack once and is refused the second time.
        [Fact]
        public void GiftCodeIsTakenOnce()
        {
            m_session.LogIn();
            int cards = MallTests.Count(m_session, 5001), stones = MallTests.Count(m_session, 5005);
            m_session.Click("count/rightBarContent/btnReward");
            m_session.Frames(30);
            m_session.Click("PanelLoginReward/frame/group/content/keyreward");
            m_session.Frames(20);
            m_session.Type("PanelSubKeyReward/frame/InputField", "welcome2026");
            m_session.Click("PanelSubKeyReward/frame/Button");
            m_session.Frames(30);
            // One claim of the pack gives one item 5001 and ten of item 5005.
            Assert.Contains("Already claimed the pack", m_session.Screen());
            Assert.Equal(cards + 1, MallTests.Count(m_session, 5001));
            Assert.Equal(stones + 10, MallTests.Count(m_session, 5005));
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(10);

            m_session.Type("PanelSubKeyReward/frame/InputField", "welcome2026");
            m_session.Click("PanelSubKeyReward/frame/Button");
            m_session.Frames(30);
            // The screen is kept before OK closes the tip that holds the refusal.
            string screen = m_session.Screen();
            m_session.Click("PanelTip/background/btnOk");
            m_session.Click("PanelLoginReward/frame/btnBack");
            m_session.Frames(20);
            Assert.Contains("This code was already used.", screen);
            // The count is still one above the start, so the second use gave nothing.
            Assert.Equal(cards + 1, MallTests.Count(m_session, 5001));
        }

        // The bag's Gift tab lists a starter pack; using it takes the pack and gives what it holds.
        [Fact]
        public void StarterPackIsUsedFromTheGiftTab()
        {
            m_session.LogIn();
            GmTests.Run(m_session, "item", "add_item 6001 1");
            int packs = MallTests.Count(m_session, 6001), cards = MallTests.Count(m_session, 5001);
            m_session.Click("count/downBarContent/btnBag");
            m_session.Frames(30);
            m_session.Click("PanelBag/tabBar/content/Gift");
            m_session.Frames(10);
            string gifts = m_session.Screen();
            Match cell = Regex.Match(gifts, "(Render\\d*)\\s[^\\n]*\\n(?:\\s+(?!Render)\\S[^\\n]*\\n)*?\\s+\\w+ \"Starter Pack\"");
            Assert.True(cell.Success, gifts);
            m_session.Click("itemScroll/itemContent/" + cell.Groups[1].Value);
            m_session.Frames(10);
            m_session.Click("itemGo/btn/btnUse");
            m_session.Frames(10);
            m_session.Click("PanelItemUse/okBtn");
            m_session.Frames(30);
            // The reward screen is kept before its tips are closed. Up to five stacked tips are
            // dismissed.
            string reward = m_session.Screen();
            for (int i = 0; i < 5 && m_session.Screen().Contains("PanelRewardItemTipsWithEffect"); i++)
            {
                m_session.Click("PanelRewardItemTipsWithEffect/sure");
                m_session.Frames(10);
            }
            m_session.Click("PanelBag/btnBack");
            m_session.Frames(20);
            Assert.Contains("count \"Rename Cardx1\"", reward);
            Assert.Equal(packs - 1, MallTests.Count(m_session, 6001));
            Assert.Equal(cards + 1, MallTests.Count(m_session, 5001));
        }

        // The daily "Finish 3 games" gives a Friend Gift; the bag offers to send it, and the friend row's gift
        // button sends it to the friend.
        [Fact]
        public void FriendGiftOfTheDailyGamesIsSentToAFriend()
        {
            server::GameServer.Player pal = Befriend("T6Buddy");
            // Plays quick matches until the server counts 3 games, so the daily mission can be
            // claimed; none are played when it already counts 3.
            while (MallTests.Me(m_session).matchCount < 3)
                MissionTests.PlayQuickMatch(m_session);
            int gifts = MallTests.Count(m_session, 5031);
            m_session.Click("count/downBarContent/btnDailyTask");
            m_session.Frames(30);
            // Matches the missionitem row for "Finish 3 games" that shows 3/3 before its
            // gainreward button. The lookahead keeps the match from running into the next row.
            Match row = Regex.Match(m_session.Screen(), "(missionitem\\d+)\\s+missioindesc \"Finish 3 games\"(?:(?!missionitem)[\\s\\S])*Text \"3/3\"\\s+gainreward");
            Assert.True(row.Success, m_session.Screen());
            m_session.Click("PanelDailyTask/frame_corps_list/ScrollDataGrid/content/" + row.Groups[1].Value + "/gainreward");
            m_session.Frames(30);
            m_session.LogIn(); // closes the reward tips
            m_session.Click("PanelMissionAndAchieve/btnback");
            m_session.Frames(10);
            Assert.Equal(gifts + 1, MallTests.Count(m_session, 5031));

            m_session.Click("count/downBarContent/btnBag");
            m_session.Frames(30);
            Match cell = Regex.Match(m_session.Screen(), "(Render\\d*)\\s[^\\n]*\\n(?:\\s+(?!Render)\\S[^\\n]*\\n)*?\\s+\\w+ \"Friend Gift\"");
            Assert.True(cell.Success, m_session.Screen());
            m_session.Click("itemScroll/itemContent/" + cell.Groups[1].Value);
            m_session.Frames(10);
            m_session.Click("itemGo/btn/btnSend");
            m_session.Frames(30);
            // Finds the friend line whose lines include name "T6Buddy", stopping before the next
            // line row.
            Match line = Regex.Match(m_session.Screen(), "(line\\d+)\\n(?:\\s+(?!line\\d)\\S[^\\n]*\\n)*?\\s+name \"T6Buddy\"");
            Assert.True(line.Success, m_session.Screen());
            m_session.Click("PanelFriend/frame/left/ScrollRect/content/" + line.Groups[1].Value + "/optionView");
            m_session.Frames(20);
            m_session.Click("PanelFriend/btnback");
            m_session.Frames(10);
            // Back to the starting count: the mission added one gift and sending took one.
            Assert.Equal(gifts, MallTests.Count(m_session, 5031));
            lock (m_session.Server.World)
                Assert.Contains(pal.items, i => i.item_id == 5031);
        }
    }
}
