extern alias server;
using Xunit;

namespace Game.Tests
{
    // Typing as a user does: the edit ends frames after the change, so text the player deletes stays deleted.
    [Collection("game")]
    public class InputTests
    {
        readonly Session m_session;

        public InputTests(Session session) { m_session = session; }

        // Feedback typed and then deleted is empty: it is refused and nothing reaches the server.
        [Fact]
        public void DeletedTextStaysDeleted()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            int sent = me.complaints.Count;
            UIManager.PopPanel<PanelAdvice>();
            m_session.Frames(5);
            m_session.Type("PanelAdvice/InputField", "typo");
            m_session.Type("PanelAdvice/InputField", "");
            Assert.Contains("InputField [input \"\"]", m_session.Screen());
            m_session.Click("PanelAdvice/Send");
            m_session.Frames(20);
            Assert.Equal(sent, me.complaints.Count);
            m_session.Click("PanelAdvice/close");
            m_session.Frames(2);
        }
    }
}
