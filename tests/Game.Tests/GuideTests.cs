using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class GuideTests
    {
        readonly Session m_session;

        public GuideTests(Session session) { m_session = session; }

        // Job 24: a training row starts its guide chapter; each guide page shows its step's title
        // and text, closing it moves on to the next step, and after the last one the guide ends.
        [Fact]
        public void TrainingGuideShowsItsPagesInTurnAndEnds()
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/rightBarContent/btnTrain");
            m_session.Frames(20);
            m_session.Click("PanelHeroTrain/ScrollDataGrid/content/ItemTrain0");
            m_session.Frames(20);
            Assert.True(GuideManager.IsGuiding());
            string screen = m_session.Screen();
            Assert.Contains("title \"Striker training\"", screen);
            Assert.Contains("content \"Move with WASD and aim with the mouse.\"", screen);

            m_session.Click("PanelGuide/frame/btnClose");
            m_session.Frames(10);
            Assert.Contains("content \"Fire with the left button and reload with R.\"", m_session.Screen());

            m_session.Click("PanelGuide/frame/btnClose");
            m_session.Frames(10);
            Assert.False(GuideManager.IsGuiding());
            Assert.DoesNotContain("PanelGuide", m_session.Screen());

            m_session.Click("PanelHeroTrain/close");
            m_session.Frames(10);
        }
    }
}
