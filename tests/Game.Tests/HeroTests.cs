extern alias server;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The heroes screen (the main hall's shop button): the hero list, one hero's info, skills and skins.
    [Collection("game")]
    public class HeroTests
    {
        readonly Session m_session;

        public HeroTests(Session session) { m_session = session; }

        [Fact]
        public void HeroScreenShowsTheHeroesInfoSkillsAndSkins()
        {
            m_session.LogIn();
            m_session.Click("count/downBarContent/btnShop");
            m_session.Frames(30);
            // the shop opens on the hero list once it was left from a hero's page
            if (m_session.Screen().Contains("PanelHeroList\n"))
            {
                m_session.Click(HeroItem(m_session.Screen(), "PanelHeroList", "Striker"));
                m_session.Frames(20);
            }
            string screen = m_session.Screen();
            Assert.Contains("txtName \"Striker\"", screen);
            Assert.Contains("txtName \"Medic\"", screen);
            Assert.Contains("txtHeroName \"Striker\"", screen);
            Assert.Contains("txtHp \"200/200\"", screen);
            Assert.Contains("txtName \"Striker Rifle\"", screen);
            Assert.Contains("Txt_Des \"Grenade of Striker\"", screen);
            Assert.Contains("txtName \"Striker Nightfall\"", screen);

            // The next hero in the list (the list's order follows which heroes the player owns).
            string next = "Striker";
            for (int i = 0; i < 3 && next == "Striker"; i++)
            {
                m_session.Click("PanelHero/btnNext");
                m_session.Frames(10);
                next = Regex.Match(m_session.Screen(), "txtHeroName \"(\\w+)\"").Groups[1].Value;
            }
            Assert.Contains(next, new[] { "Sniper", "Medic" });

            m_session.Click("PanelHero/skill");
            m_session.Frames(20);
            screen = m_session.Screen();
            Assert.Contains("PanelSkillInfo", screen);
            Assert.Contains("Dash of " + next, screen);
            m_session.Click("PanelSkillInfo/btnOk");
            m_session.Frames(10);
            // the title's chip tab shows the hero's chips
            m_session.Click("titles/chip");
            m_session.Frames(20);
            Assert.Contains("PanelHeroChip", m_session.Screen());
            // the hero view's back button leads to the hall
            m_session.Click("PanelHero/btnBack");
            m_session.Frames(20);
            Assert.Contains("PanelMain2", m_session.Screen());
        }

        /// <summary>The item of this hero in the hero list of a panel (PanelHeroList or PanelHero).</summary>
        static string HeroItem(string screen, string panel, string name)
        {
            int at = screen.IndexOf(panel + "\n");
            Assert.True(at >= 0, screen);
            Match m = Regex.Match(screen.Substring(at), "(item\\d+)\\n(?:\\s+(?!item\\d)\\S[^\\n]*\\n)*?\\s+txtName \"" + name + "\"");
            Assert.True(m.Success, screen);
            return panel + "/ScrollDataGrid/content/" + m.Groups[1].Value;
        }

        // Bought heroes come with their default skin and weapon equipped; picking Medic after Striker
        // shows Medic's skin, degree, weapon and skills.
        [Fact]
        public void OwnedHeroOpensWithItsSkinDegreeWeaponAndSkills()
        {
            MallTests.Own(m_session, "Striker");
            MallTests.Own(m_session, "Medic");
            server::GameServer.Player me = MallTests.Me(m_session);
            lock (m_session.Server.World)
            {
                Assert.Equal(me.items.Find(i => i.item_id == 2103).uid, me.bags[1003].equip_list.ROLE);
                Assert.Equal(me.items.Find(i => i.item_id == 3103).uid, me.bags[1003].equip_list.WEAPON1);
            }
            m_session.Click("count/downBarContent/btnShop");
            m_session.Frames(30);
            // the shop opens on the hero list once it was left from a hero's page
            string panel = m_session.Screen().Contains("PanelHeroList\n") ? "PanelHeroList" : "PanelHero";
            m_session.Click(HeroItem(m_session.Screen(), panel, "Striker"));
            m_session.Frames(20);
            m_session.Click(HeroItem(m_session.Screen(), "PanelHero", "Medic"));
            m_session.Frames(20);
            string screen = m_session.Screen();
            // the skill tab lists the hero's skills on sale over the owned ones
            m_session.Click("titles/skill");
            m_session.Frames(20);
            Assert.Matches("PanelHeroSkill\\s+group\\s+txtCount \"0/1\"[\\s\\S]*txtName \"Medic Dash Plus\"", m_session.Screen());
            // a skill or an effect picked in its list shows its picture beside its name
            foreach (string tab in new[] { "Skill", "Effect" })
            {
                m_session.Click("titles/" + tab.ToLower());
                m_session.Frames(20);
                m_session.Click("PanelHero" + tab + "/group/ScrollDataGrid/content/item0");
                m_session.Frames(5);
                Assert.True(Player.Host.Find("PanelHero" + tab + "/groupItem/imgItem").GetComponent<UnityEngine.UI.Image>().enabled, tab);
            }
            m_session.Click("PanelHero/btnBack");
            m_session.Frames(20);
            Assert.Contains("txtHeroName \"Medic\"", screen);
            Assert.Matches("txtName \"Medic Classic\"\\s+status \"Equipped\"", screen);
            Assert.Matches("txtProgress \"1/2\"\\s+shulianBg\\s+txtName \"Medic\"", screen);
            Assert.Matches("level \"Level1\"[\\s\\S]*name \"Bronze\"", screen);
            Assert.Contains("txtName \"Medic Rifle\"", screen);
            // the title counts the hero's weapons on sale and the ones owned
            Assert.Matches("txtDesc \"Medic Rifle\"\\s+txtCount \"1/1\"", screen);
            Assert.Contains("Txt_Des \"Dash of Medic\"", screen);
            Assert.DoesNotContain("of Striker", screen);
        }

        /// <summary>Opens the heroes screen on this hero (the shop opens on the hero list once it was left from a hero's page).</summary>
        void OpenHero(string name)
        {
            m_session.Click("count/downBarContent/btnShop");
            m_session.Frames(30);
            string panel = m_session.Screen().Contains("PanelHeroList\n") ? "PanelHeroList" : "PanelHero";
            m_session.Click(HeroItem(m_session.Screen(), panel, name));
            m_session.Frames(20);
        }

        // A chip goes to the slot its SubType names: the Assault Chip (CHIP01) to slot 1, the Support Chip
        // (CHIP03) to slot 3, whose tooltip then shows it; slot 2 stays empty.
        [Fact]
        public void ChipIsEquippedInTheSlotItsSubTypeNames()
        {
            MallTests.Own(m_session, "Striker");
            NetClient.Send(new tos_player_gm { cmd = "add_item 7101 1" });
            NetClient.Send(new tos_player_gm { cmd = "add_item 7103 1" });
            m_session.Frames(10);
            OpenHero("Striker");
            m_session.Click("titles/chip");
            m_session.Frames(20);
            for (int i = 0; i < 2; i++)
            {
                m_session.Click("PanelHeroChip/group/ScrollDataGrid/content/item0");
                m_session.Frames(10);
                m_session.Click("PanelToolTip/btns/btnEquip");
                m_session.Frames(30);
            }
            m_session.Click("PanelHeroChip/slots/slot3");
            m_session.Frames(10);
            Assert.Matches("PanelToolTipEquiped\\s+item\\s+imgChipIcon[\\s\\S]*?name \"Support Chip\"", m_session.Screen());
            m_session.Click("PanelHero/btnBack");
            m_session.Frames(20);
            server::GameServer.Player me = MallTests.Me(m_session);
            lock (m_session.Server.World)
            {
                server::p_group_equip_list chips = me.bags[1001].equip_list;
                Assert.Equal(me.items.Find(i => i.item_id == 7101).uid, chips.CHIP01);
                Assert.Equal(0, chips.CHIP02);
                Assert.Equal(me.items.Find(i => i.item_id == 7103).uid, chips.CHIP03);
            }
        }

        // Striker owned for good opens his missions (ConfigMission 9510: four stages of games played with him,
        // a game with another hero doesn't count); a battle with him finishes the first stage, which is claimed: its
        // activity (5) shows on his reward box.
        [Fact]
        public void OwnedHerosMissionsCountHisBattlesAndAreClaimed()
        {
            MallTests.Own(m_session, "Striker");
            MissionTests.PlayQuickMatch(m_session);
            BattleTests battle = new BattleTests(m_session);
            m_session.Click("PanelMain2/count/btnPVP");
            Assert.True(battle.WaitFor("PanelSelectHero"), m_session.Screen());
            battle.PickHero(ConfigManager.GetConfig<ConfigMall>().GetHeroMallLineByHeroId(1001));
            battle.EndAndLeave();
            int coins = MissionTests.Count(m_session, 5005);
            m_session.Click("count/downBarContent/btnDailyTask");
            m_session.Frames(30);
            try
            {
                m_session.Click("PanelMissionAndAchieve/frame_corps_list/title/ToggleHeroMission");
                m_session.Frames(30);
                m_session.Click("PanelHeroMission/heroObj/ScrollDataGrid/content/heroItem0");
                m_session.Frames(20);
                Assert.Matches("missioindesc \"Striker: play games\"\\s+btnGet", m_session.Screen());
                m_session.Click("PanelHeroMission/missionObj/ScrollDataGrid/content/HeroMissionItem0/btnGet");
                m_session.Frames(30);
                Assert.Contains("activeText \"5/10\"", m_session.Screen());
                Assert.Equal(coins + 5, MissionTests.Count(m_session, 5005));
                server::GameServer.Player me = MallTests.Me(m_session);
                lock (m_session.Server.World)
                {
                    int games = me.history.FindAll(h => h.hero_id == 1001).Count;
                    Assert.True(games < me.matchCount);
                    Assert.Equal(System.Math.Min(3, games), me.missions[9512].progress);
                }
            }
            finally
            {
                if (UnityEngine.GameObject.Find("PanelRewardItemTipsWithEffect/sure") != null)
                    m_session.Click("PanelRewardItemTipsWithEffect/sure");
                // back to the hero list, then to the hall
                for (int i = 0; i < 2 && UnityEngine.GameObject.Find("PanelHeroMission/btnback") != null; i++)
                {
                    m_session.Click("PanelHeroMission/btnback");
                    m_session.Frames(10);
                }
            }
        }

        /// <summary>Sniper's weapons owned, as the heroes screen's title counts them of his two.</summary>
        int SniperWeapons()
        {
            m_session.Click("count/downBarContent/btnShop");
            m_session.Frames(30);
            string panel = m_session.Screen().Contains("PanelHeroList\n") ? "PanelHeroList" : "PanelHero";
            m_session.Click(HeroItem(m_session.Screen(), panel, "Sniper"));
            m_session.Frames(20);
            Match count = Regex.Match(m_session.Screen(), "weapon \\[\\w+\\]\\s+txtDesc[^\\n]*\\s+txtCount \"(\\d)/2\"");
            Assert.True(count.Success, m_session.Screen());
            m_session.Click("PanelHero/btnBack");
            m_session.Frames(20);
            return int.Parse(count.Groups[1].Value);
        }

        // The share shop's weapon is Sniper's own (no other shop sells it): buying it adds one to the
        // weapons the title counts.
        [Fact]
        public void WeaponBoughtInTheShareShopAddsOneToTheHerosCount()
        {
            m_session.LogIn();
            int before = SniperWeapons();
            NetClient.Send(new tos_player_gm { cmd = "add_money SHAREDCOIN 60" });
            m_session.Frames(10);
            m_session.Click("count/rightBarContent/btnShare");
            m_session.Frames(30);
            m_session.Click("PanelShare/malltabgroup/content/tabMall");
            m_session.Frames(20);
            m_session.Click("PanelShareMall/mall/content/tabWeapon");
            m_session.Frames(10);
            m_session.Click(MallTests.Card(m_session.Screen(), " <color=cyan>Sniper Rifle Inferno</color>") + "/Buybtn");
            m_session.Frames(20);
            m_session.Click("PanelBuySkin/btnGrid/content/itemBuy");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(30);
            if (m_session.Screen().Contains("PanelNewHeroSkinShare"))
                m_session.Click("PanelNewHeroSkinShare/btnObj/btnOk");
            m_session.Click("PanelShare/back");
            m_session.Frames(20);
            Assert.Equal(1, MallTests.Count(m_session, 9302));
            Assert.Equal(before + 1, SniperWeapons());
        }
    }
}
