extern alias server;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The mall's hero tab, buying a hero with game money through the buy panel and its confirm tip.
    [Collection("game")]
    public class MallTests
    {
        readonly Session m_session;

        public MallTests(Session session) { m_session = session; }

        internal static server::GameServer.Player Me(Session session)
        {
            // This is the server's record of the role the client is logged in as.
            return session.Server.World.Get(PlayerSystem.roleId);
        }

        /// <summary>How many of an item the player holds on the server.</summary>
        internal static int Count(Session session, int itemId)
        {
            lock (session.Server.World)
            {
                // An item with no row counts as 0.
                server::p_item item = Me(session).items.Find(i => i.item_id == itemId);
                return item == null ? 0 : item.item_cnt;
            }
        }

        /// <summary>The path of the hero tab's card that shows this name.</summary>
        internal static string Card(string screen, string name)
        {
            // The first card whose HeroIcon text equals name. When none is found, the assert fails
            // and shows the screen.
            Match m = Regex.Match(screen, "(ItemHeroOrSkin\\d+)\\s+HeroIcon\\s+Text \"" + name + "\"");
            Assert.True(m.Success, screen);
            // For example, "ItemHeroOrSkin3", which is used as the start of click paths.
            return m.Groups[1].Value;
        }

        /// <summary>Buys a hero in the mall's hero tab with gold, unless the player owns it already.</summary>
        internal static void Own(Session session, string hero)
        {
            session.LogIn();
            // 3000 coin covers a hero's gold price, as in the Sniper test.
            NetClient.Send(new tos_player_gm { cmd = "add_money COIN 3000" });
            session.Frames(10);
            session.Click("count/downBarContent/btnMall");
            session.Frames(30);
            session.Click("malltabgroup/content/tabHero");
            session.Frames(20);
            string card = Card(session.Screen(), hero);
            // A card already marked "Owned" is not bought again, so Own can be called by several
            // tests.
            if (!Regex.IsMatch(session.Screen(), card + "\\s+HeroIcon\\s+Text \"" + hero + "\"\\s+Buybtn\\s+Text \"Owned\""))
            {
                session.Click(card + "/Buybtn");
                session.Frames(20);
                session.Click("PanelBuyHero/btnGrid/content/itemBuy0");
                session.Frames(10);
                session.Click("PanelTip/background/btnOk");
                session.Frames(30);
                // The share panel shows only for some purchases, so it is closed only when
                // present.
                if (session.Screen().Contains("PanelNewHeroSkinShare"))
                    session.Click("PanelNewHeroSkinShare/btnObj/btnOk");
                session.Frames(10);
            }
            session.Click("PanelMall/back");
            session.Frames(20);
        }

        /// <summary>Buys the card of this name in the open mall tab through the skin/weapon buy panel.</summary>
        void BuySkinCard(string name)
        {
            // Skin and weapon card names are shown with a leading space inside a cyan tag, so the
            // name is wrapped the same way to match.
            m_session.Click(Card(m_session.Screen(), " <color=cyan>" + name + "</color>") + "/Buybtn");
            m_session.Frames(20);
            m_session.Click("PanelBuySkin/btnGrid/content/itemBuy");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
        }

        void OpenHeroTab()
        {
            m_session.LogIn();
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            m_session.Click("malltabgroup/content/tabHero");
            m_session.Frames(20);
        }

        void Close()
        {
            m_session.Click("PanelMall/back");
            m_session.Frames(20);
        }

        [Fact]
        public void BuyingAHeroWithGoldTakesThePriceAndGivesTheHero()
        {
            OpenHeroTab();
            server::GameServer.Player me = Me(m_session);
            int coin = me.data.coin;
            // Item 2 must be absent: the test needs Sniper not yet owned.
            Assert.Equal(0, Count(m_session, 2));
            m_session.Click(Card(m_session.Screen(), "Sniper") + "/Buybtn");
            m_session.Frames(20);
            Assert.Contains("cost \"3000\"", m_session.Screen());
            m_session.Click("PanelBuyHero/btnGrid/content/itemBuy0");
            m_session.Frames(20);
            Assert.Contains("to buy the hero <color=cyan>Sniper</color>", m_session.Screen());
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);

            Assert.Equal(coin - 3000, me.data.coin);
            Assert.Equal(coin - 3000, PlayerSystem.roleData.coin);
            // Buying the hero gives one item 2.
            Assert.Equal(1, Count(m_session, 2));
            string screen = m_session.Screen();
            Assert.Contains("Successfully bought", screen);
            Assert.Matches(Card(screen, "Sniper") + "\\s+HeroIcon\\s+Text \"Sniper\"\\s+Buybtn\\s+Text \"Owned\"", screen);
            if (screen.Contains("PanelNewHeroSkinShare"))
                m_session.Click("PanelNewHeroSkinShare/btnObj/btnOk");
            Close();
        }

        // Striker's skin (diamonds) and a weapon skin (gold) are bought in their tabs and listed as owned.
        [Fact]
        public void SkinAndWeaponBoughtShowAsOwned()
        {
            // The skin needs its hero owned, so Striker is bought first if needed.
            Own(m_session, "Striker");
            NetClient.Send(new tos_player_gm { cmd = "add_money DIAMOND 600" });
            NetClient.Send(new tos_player_gm { cmd = "add_money COIN 1000" });
            m_session.Frames(10);
            server::GameServer.Player me = Me(m_session);
            // Taken after the GM adds, so the purchases are compared against these values.
            int diamond = me.data.diamond, coin = me.data.coin;
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            m_session.Click("malltabgroup/content/tabSkin");
            m_session.Frames(20);
            BuySkinCard("Striker Nightfall");
            Assert.Equal(diamond - 600, me.data.diamond);
            Assert.Equal(1, Count(m_session, 2111));
            // ToggleHas lists only owned cards.
            m_session.Click("PanelMallSkin/HeroTab/ToggleHas");
            m_session.Frames(10);
            // "[^\"]*" allows any text before "Owned" within the button's label.
            Assert.Matches("Text \" <color=cyan>Striker Nightfall</color>\"\\s+Buybtn\\s+Text \"[^\"]*Owned", m_session.Screen());

            m_session.Click("malltabgroup/content/tabWeapon");
            m_session.Frames(20);
            BuySkinCard("Striker Rifle Inferno");
            Assert.Equal(coin - 1000, me.data.coin);
            Assert.Equal(1, Count(m_session, 9301));
            m_session.Click("PanelMallWeapon/HeroTab/ToggleHas");
            m_session.Frames(10);
            Assert.Matches("Text \" <color=cyan>Striker Rifle Inferno</color>\"\\s+Buybtn\\s+Text \"[^\"]*Owned", m_session.Screen());
            // the purchase history the mall asks for on opening counts each row bought
            Close();
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            // The record of mall row 9302 counts the one weapon bought.
            Assert.Equal(1, ItemDataManager.GetMallRecordByMallId(9302).amount);
            Close();
        }

        // The mall opens on its recommended tab: the adverts, the new hero and the hot item.
        [Fact]
        public void RecommendedTabShowsAdvertsNewAndHotRows()
        {
            m_session.LogIn();
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            string screen = m_session.Screen();
            Assert.Matches("AdGrid\\s+content\\s+ItemImg0\\s+ItemImg1", screen);
            Assert.Matches("newPart\\s+HeroCardGrid\\s+content\\s+ItemHeroOrSkin0\\s+HeroIcon\\s+Text \"Striker\"", screen);
            Assert.Matches("hotPart\\s+hotGrid\\s+content\\s+ItemHot0\\s+name \"Upgrade Stone\"", screen);
            Close();
        }

        [Fact]
        public void BuyingTwoItemsTakesTwiceThePrice()
        {
            m_session.LogIn();
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            m_session.Click("malltabgroup/content/tabOff");
            m_session.Frames(20);
            server::GameServer.Player me = Me(m_session);
            int coin = me.data.coin, stones = Count(m_session, 5005);
            Assert.Contains("name \"Upgrade Stone\"", m_session.Screen());
            m_session.Click("ItemMallItem0/Button");
            m_session.Frames(20);
            // plus raises the count to 2. At 200 each, that is the "Buy 400" checked next.
            m_session.Click("PanelBuyItem/plus");
            m_session.Frames(5);
            Assert.Contains("Text \"Buy 400\"", m_session.Screen());
            m_session.Click("PanelBuyItem/buybtn");
            m_session.Frames(20);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);

            Assert.Equal(coin - 400, me.data.coin);
            // Two clicks' worth, at coin - 400, give two stones.
            Assert.Equal(stones + 2, Count(m_session, 5005));
            if (m_session.Screen().Contains("PanelBuyItem"))
                m_session.Click("PanelBuyItem/close");
            if (m_session.Screen().Contains("PanelRewardItemTipsWithEffect"))
                m_session.Click("PanelRewardItemTipsWithEffect/sure");
            Close();
        }

        [Fact]
        public void BuyingWithoutEnoughDiamondsIsRefusedAndTakesNothing()
        {
            OpenHeroTab();
            server::GameServer.Player me = Me(m_session);
            int diamond = me.data.diamond;
            lock (m_session.Server.World)
                me.data.diamond = 100;
            PlayerSystem.roleData.diamond = 100;
            m_session.Click(Card(m_session.Screen(), "Medic") + "/Buybtn");
            m_session.Frames(20);
            // itemBuy1 is the second buy option; itemBuy0 is used for gold in the Sniper test.
            m_session.Click("PanelBuyHero/btnGrid/content/itemBuy1");
            m_session.Frames(20);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
            // The refusal offers a top-up, which is declined with btnClose.
            Assert.Contains("Top up now?", m_session.Screen());
            m_session.Click("PanelTip/background/btnClose");
            m_session.Frames(10);
            m_session.Click("PanelBuyHero/close");

            // The balance stays at 100 and no item 3 is given.
            Assert.Equal(100, me.data.diamond);
            Assert.Equal(0, Count(m_session, 3));
            lock (m_session.Server.World)
                me.data.diamond = diamond;
            PlayerSystem.roleData.diamond = diamond;
            Close();
        }

        // The Starter Pack (limit 1) bought once shows its limit reached at once and after reopening; a
        // second buy is refused.
        [Fact]
        public void StarterPackLimitIsKept()
        {
            m_session.LogIn();
            NetClient.Send(new tos_player_gm { cmd = "add_money COIN 1000" });
            m_session.Frames(10);
            int packs = Count(m_session, 6001);
            // The same path is used again after reopening, to see the limit kept.
            System.Action openPacks = () =>
            {
                m_session.Click("count/downBarContent/btnMall");
                m_session.Frames(30);
                m_session.Click("malltabgroup/content/tabOff");
                m_session.Frames(20);
                m_session.Click("PanelMallItem/HeroTab/content/tabItem2");
                m_session.Frames(10);
            };
            openPacks();
            // 0/1 before the first buy.
            Assert.Contains("limit \"Permanent: 0/1\"", m_session.Screen());
            // The first pass buys the pack. On the second, PanelBuyGiftBag must not open, so no
            // buy happens, and the limit still reads 1/1.
            for (int i = 0; i < 2; i++)
            {
                m_session.Click("ItemMallItem0/Button");
                m_session.Frames(20);
                if (m_session.Screen().Contains("PanelBuyGiftBag"))
                {
                    m_session.Click("buybtn");
                    m_session.Frames(10);
                    m_session.Click("PanelTip/background/btnOk");
                    m_session.Frames(30);
                }
                if (m_session.Screen().Contains("PanelRewardItemTipsWithEffect"))
                    m_session.Click("PanelRewardItemTipsWithEffect/sure");
                Assert.Contains("limit \"Permanent: 1/1\"", m_session.Screen());
            }
            Close();
            openPacks();
            Assert.Contains("limit \"Permanent: 1/1\"", m_session.Screen());
            Close();
            // Only one pack is added, for example 0 becomes 1.
            Assert.Equal(packs + 1, Count(m_session, 6001));
        }

        // The New tab's piece shop lists its goods; Striker's skin is bought with skin fragments.
        [Fact]
        public void PieceShopSellsASkinForFragments()
        {
            Own(m_session, "Striker");
            NetClient.Send(new tos_player_gm { cmd = "add_money SKIN_SOUL 80" });
            m_session.Frames(10);
            int souls = Me(m_session).data.skin_soul;
            OpenPieceShop();
            Assert.Matches("ItemSoul0\\s+name \"Striker\"", m_session.Screen());
            m_session.Click("PanelSoulBuy/HeroTab/content/Skin");
            m_session.Frames(10);
            Assert.Matches("ItemSoul0\\s+name \"Striker Frost\"\\s+icon\\s+cost\\s+Text \"80\"\\s+Buybtn\\s+Text \"Buy\"", m_session.Screen());
            m_session.Click("ItemSoul0/Buybtn");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
            if (m_session.Screen().Contains("PanelNewHeroSkinShare"))
                m_session.Click("PanelNewHeroSkinShare/btnObj/btnOk");
            Assert.Matches("name \"Striker Frost\"\\s+icon\\s+Buybtn\\s+Text \"Owned\"", m_session.Screen());
            m_session.Click("PanelSoulBuy/close");
            m_session.Frames(10);
            Close();
            Assert.Equal(1, Count(m_session, 2113));
            Assert.Equal(souls - 80, Me(m_session).data.skin_soul);
        }

        // The piece shop's Weapon tab sells Striker's Frost rifle for weapon-skin fragments; too few are refused.
        [Fact]
        public void PieceShopWeaponTabRefusesTooFewWeaponSkinFragments()
        {
            Own(m_session, "Striker");
            // No fragments are added. The test needs fewer than the price of 60.
            int souls = Me(m_session).data.weapon_skin_soul;
            OpenPieceShop();
            m_session.Click("PanelSoulBuy/HeroTab/content/Weapon");
            m_session.Frames(10);
            // The count shown beside the button must equal the server's value.
            Assert.Matches("name \"Striker Rifle Frost\"\\s+icon\\s+cost\\s+Text \"60\"\\s+Buybtn\\s+Text \"Buy\"\\s+icon\\s+Text \"" + souls + "\"", m_session.Screen());
            m_session.Click("ItemSoul0/Buybtn");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
            Assert.Contains("Text \"Not enough weapon_skin_soul.\"", m_session.Screen());
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(5);
            m_session.Click("PanelSoulBuy/close");
            m_session.Frames(10);
            Close();
            Assert.Equal(0, Count(m_session, 9303));
            Assert.Equal(souls, Me(m_session).data.weapon_skin_soul);
        }

        // The New tab's featured hero (Medic, COIN#3000;DIAMOND#300) is bought on its diamond button with diamonds;
        // the tab's skin card, his skin Medic Nightfall, says "Must have hero" until then and sells for 600 diamonds after.
        // (xunit runs a class's tests in the order of their ids: this one after BuyingWithoutEnoughDiamonds..., which
        // wants Medic not owned.)
        [Fact]
        public void NewTabDiamondButtonSpendsDiamondsNotGold()
        {
            m_session.LogIn();
            NetClient.Send(new tos_player_gm { cmd = "add_money DIAMOND 900" });
            m_session.Frames(10);
            server::GameServer.Player me = Me(m_session);
            // Taken after adding 900 diamonds, which covers 300 for the hero and 600 for the skin.
            int diamond = me.data.diamond, coin = me.data.coin;
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            m_session.Click("malltabgroup/content/tabNew");
            m_session.Frames(30);
            Assert.Contains("Text \"Buy w/Diamond\"", m_session.Screen());
            m_session.Click("PanelNewMall/HeroTab/content/Skin");
            m_session.Frames(20);
            // Before the hero is bought, the skin card cannot be bought.
            Assert.Matches("checkbtn\\s+Text \"Must have hero\"", m_session.Screen());
            m_session.Click("PanelNewMall/HeroTab/content/Hero");
            m_session.Frames(20);
            m_session.Click("PanelNewMall/modelPart/buyGrid/content/diamondBuy/Button");
            m_session.Frames(20);
            Assert.Contains("Spend 300Diamond to buy the hero <color=cyan>Medic</color>?", m_session.Screen());
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
            if (m_session.Screen().Contains("PanelNewHeroSkinShare"))
                m_session.Click("PanelNewHeroSkinShare/btnObj/btnOk");
            // The diamond button takes 300 diamonds and no coin.
            Assert.Equal(diamond - 300, me.data.diamond);
            m_session.Click("PanelNewMall/HeroTab/content/Skin");
            m_session.Frames(20);
            m_session.Click("PanelNewMall/modelPart/buyGrid/content/diamondBuy/Button");
            m_session.Frames(20);
            Assert.Contains("Spend 600Diamond to buy the skin <color=cyan>Medic Nightfall</color>?", m_session.Screen());
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
            if (m_session.Screen().Contains("PanelNewHeroSkinShare"))
                m_session.Click("PanelNewHeroSkinShare/btnObj/btnOk");
            Close();
            // 300 + 600 = 900 diamonds in all, with coin unchanged.
            Assert.Equal(diamond - 900, me.data.diamond);
            Assert.Equal(coin, me.data.coin);
            Assert.Equal(1, Count(m_session, 3));
            // Item 3 and item 2114 are given once each.
            Assert.Equal(1, Count(m_session, 2114));
        }

        // The piece shop, from the mall's New tab.
        void OpenPieceShop()
        {
            m_session.Click("count/downBarContent/btnMall");
            m_session.Frames(30);
            m_session.Click("malltabgroup/content/tabNew");
            m_session.Frames(30);
            m_session.Click("PanelNewMall/lotteryPart/pieceShop");
            m_session.Frames(20);
        }
    }
}
