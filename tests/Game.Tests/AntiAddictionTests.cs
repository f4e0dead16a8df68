extern alias server;
using Xunit;

namespace Game.Tests
{
    // Anti-addiction: the game time the server counts for the account reaches the hall's real-name check.
    [Collection("game")]
    public class AntiAddictionTests
    {
        readonly Session m_session;

        public AntiAddictionTests(Session session) { m_session = session; }

        /// <summary>
        /// Polls the screen up to rounds times, 50 frames apart (40 rounds by default, 2000
        /// frames). It returns whether the text showed, so the caller's assert can print the
        /// screen.
        /// </summary>
        bool WaitFor(string text, int rounds = 40)
        {
            for (int i = 0; i < rounds && !m_session.Screen().Contains(text); i++)
                m_session.Frames(50);
            return m_session.Screen().Contains(text);
        }

        // Over three hours of game time today without the real-name check, the hall asks for it when the player
        // is back from a battle; a short id is refused before anything is sent, a well-formed one passes.
        [Fact]
        public void AntiAddictionAsksOverGameTimeAndChecksTheId()
        {
            m_session.LogIn();
            ConfigMallLine hero = System.Array.Find(ConfigManager.GetConfig<ConfigMall>().m_dataArr, l => l.SubType == "HERO");
            GmTests.Run(m_session, "item", "add_item " + hero.ItemId + " 1");
            // 10800 seconds is the three hours of game time that trigger the check.
            GmTests.Run(m_session, "anti-addiction", "add_game_time 10800");
            Assert.True(AntiAddictionManager.Instance.gameTime >= 10800);
            Assert.True(UISystem.bShowAntiGameTip);
            m_session.Click("PanelMain2/count/btnPVP");
            Assert.True(WaitFor("PanelSelectHero"), m_session.Screen());
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero" + hero.HeroId);
            m_session.Frames(20);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(WaitFor("PanelSBattle"), m_session.Screen());
            // Entering a battle does not ask for the check; only the return to the hall does.
            Assert.DoesNotContain("PanelAntiAddiction", m_session.Screen());
            m_session.Click("PanelSBattle/setting_btn");
            m_session.Frames(30);
            m_session.Click("PanelParamSetting/frame/quit");
            m_session.Frames(10);
            // Confirming the quit takes the player back to the hall, where the check opens.
            m_session.Click("PanelTip/background/btnOk");
            Assert.True(WaitFor("PanelAntiAddiction"), m_session.Screen());
            Assert.Contains("PanelMain2", m_session.Screen());
            m_session.Type("PanelAntiAddiction/name", "Li Lei");
            // This id has 13 digits. It is refused on the client, so the state must not reach
            // Pass.
            m_session.Type("PanelAntiAddiction/id", "1101051990010");
            m_session.Click("PanelAntiAddiction/Button");
            m_session.Frames(20);
            Assert.NotEqual(AntiAddictionState.Pass, AntiAddictionManager.Instance.state);
            Assert.Contains(LanguageManager.GetWord("PanelAntiAddiction.192c"), m_session.Screen());
            // The message must be the translated word, not the raw key in quotes.
            Assert.DoesNotContain("\"PanelAntiAddiction.192c\"", m_session.Screen());
            m_session.Click("PanelAntiAddiction/PanelTip/background/btnOk");
            m_session.Type("PanelAntiAddiction/id", "11010519900101002X");
            m_session.Click("PanelAntiAddiction/Button");
            m_session.Frames(20);
            Assert.Equal(AntiAddictionState.Pass, AntiAddictionManager.Instance.state);
            Assert.Contains(LanguageManager.GetWord("PanelAntiAddiction.Success"), m_session.Screen());
            m_session.Click("PanelAntiAddiction/CloseBtn");
            m_session.Frames(2);
            Assert.False(UIManager.IsOpen<PanelAntiAddiction>());
        }
    }
}
