extern alias server;
using Xunit;

namespace Game.Tests
{
    // Report, advice and chat ban, through the screens their callers open (anti-addiction: AntiAddictionTests).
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
            // The reported player's name and id.
            UIManager.PopPanel<PanelReport>(new object[] { "Villain", 7L }, true);
            m_session.Frames(5);
            Assert.Contains("You are reporting <color=yellow>Villain</color>", m_session.Screen());
            m_session.Click("PanelReport/Button");
            // Sent with no reason picked, the form must stay open.
            m_session.Frames(2);
            Assert.True(UIManager.IsOpen<PanelReport>());
            // The third toggle is clicked with two already on, and must stay off.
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
            // Feedback is stored as "type:text"; the advice toggle maps to FEEDBACK_TYPE_OTHER.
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
            // The muted player's id and name.
            UIManager.PopPanel<PanelBanChat>(new object[] { other.id, other.data.name }, true, null, false, LayerType.Laba);
            m_session.Frames(5);
            Assert.Contains("Mute 10min(s)", m_session.Screen());
            m_session.Click("PanelBanChat/bg/ScrollDataGrid/content/ItemBan0/Button");
            m_session.Frames(5);
            // the cost's money item 5003 is the diamond
            Assert.Contains("spend 50Diamond to mute", m_session.Screen());
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
            // Muted means banUntil lies ahead of the server's clock.
            Assert.True(other.banUntil > server::GameServer.World.Now());
            // Both the server and the client copy drop by the 50 diamonds shown.
            Assert.Equal(diamond - 50, Me().data.diamond);
            Assert.Equal(diamond - 50, PlayerSystem.roleData.diamond);
            m_session.Click("PanelBanChat/close");
            m_session.Frames(2);
        }
    }
}
