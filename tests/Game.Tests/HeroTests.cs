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
            // The detail view has no back button on a blank prefab; back to the hall as PanelHero's own back does.
            UIManager.ShowPanel<PanelMain2>();
            m_session.Frames(20);
            Assert.Contains("PanelMain2", m_session.Screen());
        }
    }
}
