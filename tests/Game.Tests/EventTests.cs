using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class EventTests
    {
        readonly Session m_session;

        public EventTests(Session session) { m_session = session; }

        // The seven-day sign-in: today's day is claimed from the list and its reward given.
        [Fact]
        public void SevenDaySignInGivesTheDaysReward()
        {
            m_session.LogIn();
            m_session.Click("count/rightBarContent/btnSevenDays");
            m_session.Frames(30);
            try
            {
                // The record under key 3 holds the days signed so far. With no record, nothing has
                // been claimed and the day is 0.
                int day = MissionTests.Me(m_session).signins.ContainsKey(3) ? MissionTests.Me(m_session).signins[3].signined_times : 0;
                int before = MissionTests.Count(m_session, 5005);
                // Items are numbered from 0, so item<day> is the first day not yet claimed. For
                // example, 2 days signed gives item2.
                m_session.Click("itemlist/content/item" + day + "/ungained");
                m_session.Frames(30);

                // One claim counts exactly one day.
                Assert.Equal(day + 1, MissionTests.Me(m_session).signins[3].signined_times);
                // The test checks only that item 5005 rises, since the amount given is not fixed
                // here.
                Assert.True(MissionTests.Count(m_session, 5005) > before);
                string screen = m_session.Screen();
                Assert.Contains("PanelRewardItemTipsWithEffect", screen);
                m_session.Click("PanelRewardItemTipsWithEffect/sure");
            }
            finally
            {
                // The panel is closed even when an assert fails, so the next test starts from the
                // hall.
                m_session.Click("PanelSevenDayReward/close");
                m_session.Frames(10);
            }
        }

        // An event of the list page is claimed from its row; the row then shows it finished.
        [Fact]
        public void EventRewardIsClaimedFromItsRow()
        {
            m_session.LogIn();
            m_session.Click("count/rightBarContent/btnEvent");
            m_session.Frames(20);
            try
            {
                m_session.Click("PanelEvent/tab/Wonderful");
                m_session.Frames(10);
                m_session.Click("PanelEvent/title/group/content/9500");
                m_session.Frames(20);
                // "Logged in 1/1" means logging in has already finished event 9500, so its row can
                // be claimed.
                Assert.Contains("process \"Logged in 1/1\"", m_session.Screen());
                int before = MissionTests.Count(m_session, 5005);
                m_session.Click("PanelActivityFrameList/ScrollDataGrid/content/ActivityFrameItem0/btn_get");
                m_session.Frames(20);

                // The server records each claim in taken, under the form "event:<id>".
                Assert.Contains("event:9500", MissionTests.Me(m_session).taken);
                // The claim gives exactly 5 of item 5005. For example, 20 before gives 25.
                Assert.Equal(before + 5, MissionTests.Count(m_session, 5005));
                string screen = m_session.Screen();
                Assert.Contains("process \"Finished\"", screen);
                Assert.Contains("btn_getted", screen);
            }
            finally
            {
                m_session.Click("PanelEvent/bg/close");
                m_session.Frames(10);
            }
        }

        // The login rewards' online tab lists the online rewards; one reached is claimed.
        [Fact]
        public void OnlineRewardReachedIsClaimed()
        {
            m_session.LogIn();
            m_session.Click("count/rightBarContent/btnReward");
            m_session.Frames(20);
            try
            {
                m_session.Click("PanelLoginReward/frame/group/content/onlinereward");
                m_session.Frames(20);
                string screen = m_session.Screen();
                // item0 ("Log in") is claimable (ungained). item1 is not reached yet (uncomplete),
                // so only item0 can be claimed.
                Assert.Matches("item0\\s+Image\\s+rewardname \"Log in\"\\s+ungained", screen);
                Assert.Matches("item1\\s+Image\\s+rewardname \"Online 10 minutes\"\\s+uncomplete", screen);
                int before = MissionTests.Count(m_session, 5005);
                m_session.Click("PanelSubWelfare/frame/itemlist/content/item0/ungained");
                m_session.Frames(20);

                // Claiming item0 records "online:1" and gives 5 of item 5005.
                Assert.Contains("online:1", MissionTests.Me(m_session).taken);
                Assert.Equal(before + 5, MissionTests.Count(m_session, 5005));
                Assert.Matches("item0\\s+Image\\s+rewardname \"Log in\"\\s+gained", m_session.Screen());
                m_session.Click("PanelRewardItemTipsWithEffect/sure");
            }
            finally
            {
                m_session.Click("PanelLoginReward/frame/btnBack");
                m_session.Frames(10);
            }
        }

        // The login rewards' tabs are one group; signing in the month's page counts the day at once; the
        // level tab lists the level rewards.
        [Fact]
        public void MonthlySignInCountsTheDayAndTabsSwitch()
        {
            m_session.LogIn();
            m_session.Click("count/rightBarContent/btnReward");
            m_session.Frames(20);
            try
            {
                m_session.Click("PanelLoginReward/frame/group/content/signreward");
                m_session.Frames(20);
                // If the text is missing, Groups[1].Value is empty and int.Parse throws, which
                // fails the test.
                int days = int.Parse(Regex.Match(m_session.Screen(), "txtTimes \"Signed in (\\d+) days").Groups[1].Value);
                m_session.Click("PanelSubSignReward/btnSign");
                m_session.Frames(30);
                // Signing counts at once. For example, 4 days becomes "Signed in 5 days this
                // month".
                Assert.Contains("txtTimes \"Signed in " + (days + 1) + " days this month\"", m_session.Screen());
                // The reward tip shows only on some days, so it is closed only when present.
                if (m_session.Screen().Contains("PanelRewardItemTipsWithEffect"))
                    m_session.Click("PanelRewardItemTipsWithEffect/sure");

                m_session.Click("PanelLoginReward/frame/group/content/levelreward");
                m_session.Frames(20);
                string screen = m_session.Screen();
                // The tabs form one group: picking levelreward turns the other two off.
                Assert.Contains("levelreward [on]", screen);
                Assert.Contains("signreward [off]", screen);
                Assert.Contains("onlinereward [off]", screen);
                Assert.Contains("rewardname \"Reach level 5\"", screen);
            }
            finally
            {
                m_session.Click("PanelLoginReward/frame/btnBack");
                m_session.Frames(10);
            }
        }
    }
}
