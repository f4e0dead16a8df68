using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class EventTests
    {
        readonly Session m_session;

        public EventTests(Session session) { m_session = session; }

        // Job 10: the seven-day sign-in: today's day is claimed from the list and its reward given.
        [Fact]
        public void SevenDaySignInGivesTheDaysReward()
        {
            m_session.LogIn();
            m_session.Click("count/rightBarContent/btnSevenDays");
            m_session.Frames(30);
            try
            {
                int day = MissionTests.Me(m_session).signins.ContainsKey(3) ? MissionTests.Me(m_session).signins[3].signined_times : 0;
                int before = MissionTests.Count(m_session, 5002);
                m_session.Click("itemlist/content/item" + day + "/ungained");
                m_session.Frames(30);

                Assert.Equal(day + 1, MissionTests.Me(m_session).signins[3].signined_times);
                Assert.True(MissionTests.Count(m_session, 5002) > before);
                string screen = m_session.Screen();
                Assert.Contains("PanelRewardItemTipsWithEffect", screen);
                m_session.Click("PanelRewardItemTipsWithEffect/sure");
            }
            finally
            {
                m_session.Click("PanelSevenDayReward/close");
                m_session.Frames(10);
            }
        }
    }
}
