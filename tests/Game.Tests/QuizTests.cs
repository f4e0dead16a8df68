extern alias server;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class QuizTests
    {
        readonly Session m_session;

        public QuizTests(Session session) { m_session = session; }

        // Job 22: the season quiz opens from the main hall with the role's quiz coins from the
        // server; its matches come from the quiz web API, which can't be reached here, so the
        // page lists no match to bet on.
        [Fact]
        public void QuizShowsTheQuizCoinsAndNoMatchesWithoutTheWebApi()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            NetClient.Send(new tos_player_gm { cmd = "add_money QUIZ 5" });
            m_session.Frames(10);
            m_session.Click("PanelMain2/count/rightBarContent/btnQuiz");
            m_session.Frames(20);
            string screen = m_session.Screen();
            Assert.True(me.data.quiz >= 5);
            Assert.Matches("Money\\s+Num \"" + me.data.quiz + "\"", screen);
            Assert.Contains("Title \"Mode: Season Quiz\"", screen);
            Assert.DoesNotContain("quizitem0", screen);

            m_session.Click("PanelQuiz/btnback");
            m_session.Frames(10);
            Assert.DoesNotContain("PanelQuiz", m_session.Screen());
        }
    }
}
