extern alias server;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // Job 3: the heroes screen (the main hall's shop button): the hero list, one hero's info, skills and skins.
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

        // Job 3: bought heroes come with their default skin and weapon equipped; picking Medic after Striker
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

        // Job 3: the share shop's weapon is Sniper's own (no other shop sells it): buying it adds one to the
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
