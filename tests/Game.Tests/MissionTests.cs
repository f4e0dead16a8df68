extern alias server;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class MissionTests
    {
        readonly Session m_session;

        public MissionTests(Session session) { m_session = session; }

        internal static server::GameServer.Player Me(Session session)
        {
            return session.Server.World.Get(PlayerSystem.roleId);
        }

        internal static int Count(Session session, int itemId)
        {
            int n = 0;
            lock (session.Server.World)
                foreach (server::p_item item in Me(session).items)
                    if (item.item_id == itemId)
                        n += item.item_cnt;
            return n;
        }

        /// <summary>A quick match from the hall with the week's free hero (Medic, so no hero is given the player), won
        /// by the GM's end_fight, and back to the hall.</summary>
        internal static void PlayQuickMatch(Session session)
        {
            BattleTests battle = new BattleTests(session);
            session.LogIn();
            session.Click("PanelMain2/count/btnPVP");
            Assert.True(battle.WaitFor("PanelSelectHero"), session.Screen());
            session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            session.Frames(10);
            session.Click("PanelSelectHero/count/btnOK");
            Assert.True(battle.WaitFor("PanelSBattle"), session.Screen());
            session.Frames(100);
            battle.EndAndLeave();
        }

        // A quick match won (GM end_fight) finishes the daily "Win a game"; back in the hall its row offers
        // the reward, which is taken from the row: the row shows it taken and the day's activity grows by the row's.
        [Fact]
        public void DailyMissionWonInABattleIsClaimed()
        {
            PlayQuickMatch(m_session);
            // the battle's progress reached the achievements too ("Debut": finish your first game)
            Assert.True(AchieveManager.m_dicAchievement[9500].stat >= 2);
            m_session.Click("count/downBarContent/btnDailyTask");
            m_session.Frames(30);
            try
            {
                string screen = m_session.Screen();
                Match row = Regex.Match(screen, "(missionitem\\d+)\\s+missioindesc \"Win a game\"(?:(?!missionitem)[\\s\\S])*Text \"1/1\"\\s+gainreward");
                Assert.True(row.Success, screen);
                int activity = int.Parse(Regex.Match(screen, "Text\\s+activeNum \"(\\d+)\"").Groups[1].Value);
                int before = Count(m_session, 5005);
                m_session.Click("PanelDailyTask/frame_corps_list/ScrollDataGrid/content/" + row.Groups[1].Value + "/gainreward");
                m_session.Frames(30);

                screen = m_session.Screen();
                Assert.Matches("missioindesc \"Win a game\"(?:(?!missionitem)[\\s\\S])*Text \"1/1\"\\s+donetips", screen);
                Assert.Matches("Text\\s+activeNum \"" + (activity + 20) + "\"", screen);
                Assert.Equal(before + 5, Count(m_session, 5005));
            }
            finally
            {
                if (UnityEngine.GameObject.Find("PanelRewardItemTipsWithEffect/sure") != null)
                    m_session.Click("PanelRewardItemTipsWithEffect/sure");
                m_session.Click("PanelMissionAndAchieve/btnback");
                m_session.Frames(10);
            }
        }

        // An achievement stage reached by games played is claimed from its module's stage view (the
        // missions screen's achievement tab): its reward pops up, the view moves on and the points raise the level.
        [Fact]
        public void ReachedAchievementStageGivesItsReward()
        {
            m_session.LogIn();
            lock (m_session.Server.World)
                Me(m_session).matchCount++;
            AchieveManager.RequestAchievement();
            m_session.Frames(10);
            m_session.Click("count/downBarContent/btnDailyTask");
            m_session.Frames(30);
            try
            {
                m_session.Click("PanelMissionAndAchieve/frame_corps_list/title/ToggleAchieve");
                m_session.Frames(20);
                Assert.Matches("txt_progress \"0/10\"\\s+txt_level \"1\"", m_session.Screen());
                m_session.Click("TitleList/Title/render1/Background");
                m_session.Frames(10);
                string stage = Regex.Match(m_session.Screen(), "\\bstage\\s+txt_progress[\\s\\S]*?item_reward").Value;
                Assert.Contains("txt_name \"Bronze Veteran\"", stage);
                int before = Count(m_session, 5005);
                m_session.Click("stage/btnRecive");
                m_session.Frames(30);

                string screen = m_session.Screen();
                Assert.Contains("achieve:101", Me(m_session).taken);
                Assert.Equal(before + 5, Count(m_session, 5005));
                Assert.Contains("count \"Upgrade Stonex5\"", screen);
                Assert.NotEqual(stage, Regex.Match(screen, "\\bstage\\s+txt_progress[\\s\\S]*?item_reward").Value);
                m_session.Click("PanelRewardItemTipsWithEffect/sure");
                m_session.Click("TitleList/Title/render0/Background");
                m_session.Frames(10);
                Assert.Matches("txt_progress \"0/20\"\\s+txt_level \"2\"", m_session.Screen());
            }
            finally
            {
                m_session.Click("PanelMissionAndAchieve/btnback");
                m_session.Frames(10);
            }
        }

        // Reaching Lv.5 (the GM's level command, as the stand-in counts a level today) finishes the
        // Lv.5 grow task, whose reward is taken from the grow-task screen.
        [Fact]
        public void GrowTaskRewardIsTakenOnceItsLevelIsReached()
        {
            m_session.LogIn();
            while (PlayerSystem.roleData.level < 5)
                GmTests.Run(m_session, "role", "level " + (PlayerSystem.roleData.level + 1));
            if (UnityEngine.GameObject.Find("PanelLevelOpenTip/btnClose") != null)
                m_session.Click("PanelLevelOpenTip/btnClose");
            m_session.Click("count/downBarContent/btnDailyTask");
            m_session.Frames(30);
            try
            {
                m_session.Click("PanelMissionAndAchieve/frame_corps_list/title/ToggleGrowTask");
                m_session.Frames(20);
                Assert.Contains("title \"Lv.5 Reward\"", m_session.Screen());
                Assert.Contains("title \"Unlock function at Lv.5\"", m_session.Screen());
                Assert.Equal(2, Me(m_session).missions[9500].status);
                int before = Count(m_session, 5001);
                m_session.Click("PanelGrowTask/right_lvreward/gainreward");
                m_session.Frames(30);

                Assert.Equal(3, Me(m_session).missions[9500].status);
                Assert.Equal(before + 1, Count(m_session, 5001));
                Assert.Contains("hasGetReward", m_session.Screen());

                // The achievement list holds the achievements that are no stage of a series.
                m_session.Click("PanelMissionAndAchieve/frame_corps_list/title/ToggleAchieve");
                m_session.Frames(20);
                Assert.Matches("List\\s+Grid\\s+content\\s+9500\\s+txt_name \"Debut\"", m_session.Screen());
            }
            finally
            {
                m_session.Click("PanelMissionAndAchieve/btnback");
                m_session.Frames(10);
            }
        }

        // The missions screen's Get Gold tab lists the resource guide's gold rows; a row's Go leads where it
        // says, here into the daily missions' own panel (PanelDailyMission), whose back leads to the hall.
        [Fact]
        public void GetGoldRowGoesToDailyMissions()
        {
            m_session.LogIn();
            m_session.Click("count/downBarContent/btnDailyTask");
            m_session.Frames(30);
            m_session.Click("PanelMissionAndAchieve/frame_corps_list/title/ToggleGetGold");
            m_session.Frames(20);
            try
            {
                Match row = Regex.Match(m_session.Screen(), "(render\\d+)\\s+goBtn\\s+txt_title \"Daily missions\"");
                Assert.True(row.Success, m_session.Screen());
                m_session.Click("PanelGetGold/ScrollDataGrid/content/" + row.Groups[1].Value + "/goBtn");
                m_session.Frames(30);
                Assert.Matches("PanelDailyMission\\s+ScrollView\\s+content\\s+item0[\\s\\S]*txtMissioinDesc \"Finish 3 games\"", m_session.Screen());
            }
            finally
            {
                m_session.Click(UnityEngine.GameObject.Find("PanelDailyMission/btnBack") != null ? "PanelDailyMission/btnBack" : "PanelMissionAndAchieve/btnback");
                m_session.Frames(20);
            }
            Assert.NotNull(UnityEngine.GameObject.Find("PanelMain2/count/downBarContent/btnDailyTask"));
        }

        // A quick match finishes the new-hand task "Finish your first game", whose reward is taken from the
        // hall's new-hand task list: the row shows it taken.
        [Fact]
        public void NewHandTaskFinishedInABattleIsClaimed()
        {
            PlayQuickMatch(m_session);
            m_session.Click("PanelMain2/count/rightBarContent/btnTaskNewHand");
            m_session.Frames(30);
            try
            {
                Assert.True(Regex.IsMatch(m_session.Screen(), "\\b301\\s+TextDec \"Finish your first game\"\\s+btn_get"), m_session.Screen());
                int before = Count(m_session, 5005);
                m_session.Click("PanelTaskNewHand/ListFrame/Content/301/btn_get");
                m_session.Frames(30);
                Assert.Equal(3, Me(m_session).missions[301].status);
                Assert.Equal(before + 5, Count(m_session, 5005));
                Assert.Matches("\\b301\\s+TextDec \"Finish your first game\"(?:(?!TextDec)[\\s\\S])*ImgGot", m_session.Screen());
            }
            finally
            {
                if (UnityEngine.GameObject.Find("PanelRewardItemTipsWithEffect/sure") != null)
                    m_session.Click("PanelRewardItemTipsWithEffect/sure");
                m_session.Click("PanelTaskNewHand/bg/close");
                m_session.Frames(10);
            }
        }
    }
}
