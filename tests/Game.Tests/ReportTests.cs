extern alias server;
using Xunit;

namespace Game.Tests
{
    // Job 26: report, advice, chat ban and anti-addiction, through the screens their callers open.
    [Collection("game")]
    public class ReportTests
    {
        readonly Session m_session;

        public ReportTests(Session session) { m_session = session; }

        server::GameServer.Player Me() { return m_session.Server.World.Get(PlayerSystem.roleId); }

        // A report needs a reason; at most two reasons; sending closes the form.
        [Fact]
        public void ReportTakesUpToTwoReasonsAndCloses()
        {
            m_session.LogIn();
            UIManager.PopPanel<PanelReport>(new object[] { "Villain", 7L }, true);
            m_session.Frames(5);
            Assert.Contains("You are reporting <color=yellow>Villain</color>", m_session.Screen());
            m_session.Click("PanelReport/Button");
            m_session.Frames(2);
            Assert.True(UIManager.IsOpen<PanelReport>());
            for (int i = 1; i <= 3; i++)
                m_session.Click("PanelReport/reportGroup/ItemToggle" + i);
            string screen = m_session.Screen();
            Assert.Contains("ItemToggle1 [on]", screen);
            Assert.Contains("ItemToggle2 [on]", screen);
            Assert.Contains("ItemToggle3 [off]", screen);
            m_session.Click("PanelReport/Button");
            m_session.Frames(2);
            Assert.False(UIManager.IsOpen<PanelReport>());
        }

        // Feedback reaches the server with the chosen type; the box is emptied.
        [Fact]
        public void AdviceIsSentToTheServer()
        {
            m_session.LogIn();
            UIManager.PopPanel<PanelAdvice>();
            m_session.Frames(5);
            m_session.Type("PanelAdvice/InputField", "hall is slow");
            m_session.Click("PanelAdvice/typeGroup/advice");
            m_session.Click("PanelAdvice/Send");
            m_session.Frames(20);
            Assert.Contains((int)FEEDBACK_TYPE.FEEDBACK_TYPE_OTHER + ":hall is slow", Me().complaints);
            Assert.Contains("InputField [input \"\"]", m_session.Screen());
            m_session.Click("PanelAdvice/close");
            m_session.Frames(2);
        }

        // Muting another player costs the first option's price and mutes them on the server.
        [Fact]
        public void BanChatChargesAndMutes()
        {
            m_session.LogIn();
            server::GameServer.Player other = m_session.Server.World.Create("t6-other", "Noisy");
            int diamond = Me().data.diamond;
            UIManager.PopPanel<PanelBanChat>(new object[] { other.id, other.data.name }, true, null, false, LayerType.Laba);
            m_session.Frames(5);
            Assert.Contains("Mute 10min(s)", m_session.Screen());
            m_session.Click("PanelBanChat/bg/ScrollDataGrid/content/ItemBan0/Button");
            m_session.Frames(5);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
            Assert.True(other.banUntil > server::GameServer.World.Now());
            Assert.Equal(diamond - 50, Me().data.diamond);
            Assert.Equal(diamond - 50, PlayerSystem.roleData.diamond);
            m_session.Click("PanelBanChat/close");
            m_session.Frames(2);
        }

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
            GmTests.Run(m_session, "anti-addiction", "add_game_time 10800");
            Assert.True(AntiAddictionManager.Instance.gameTime >= 10800);
            Assert.True(UISystem.bShowAntiGameTip);
            m_session.Click("PanelMain2/count/btnPVP");
            Assert.True(WaitFor("PanelSelectHero"), m_session.Screen());
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero" + hero.HeroId);
            m_session.Frames(20);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(WaitFor("PanelSBattle"), m_session.Screen());
            Assert.DoesNotContain("PanelAntiAddiction", m_session.Screen());
            m_session.Click("PanelSBattle/setting_btn");
            m_session.Frames(30);
            m_session.Click("PanelParamSetting/frame/quit");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            Assert.True(WaitFor("PanelAntiAddiction"), m_session.Screen());
            Assert.Contains("PanelMain2", m_session.Screen());
            m_session.Type("PanelAntiAddiction/name", "Li Lei");
            m_session.Type("PanelAntiAddiction/id", "1101051990010");
            m_session.Click("PanelAntiAddiction/Button");
            m_session.Frames(20);
            Assert.NotEqual(AntiAddictionState.Pass, AntiAddictionManager.Instance.state);
            Assert.Contains(LanguageManager.GetWord("PanelAntiAddiction.192c"), m_session.Screen());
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
