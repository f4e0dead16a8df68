extern alias server;
using System.Text.RegularExpressions;
using Xunit;
using Srv = server::GameServer;

namespace Game.Tests
{
    // Master and apprentice, through PanelFriend's master tab, PanelMaster, PanelMasterRecommend,
    // PanelMasterVerify and MasterManager.
    [Collection("game")]
    public class MasterTests
    {
        /// <summary>
        /// Every test in the "game" collection shares this session, so each test closes the screens
        /// it opened before it asserts.
        /// </summary>
        readonly Session m_session;

        public MasterTests(Session session) { m_session = session; }

        // The friends screen's master tab, once the player has its level (a level-open tip closed).
        void OpenMasterTab(Srv.Player me, int level)
        {
            // The GM command is sent only when the level is short. The frames still run either
            // way, so a level-open tip raised by an earlier level-up is closed before the relation
            // button is clicked.
            if (me.data.level < level)
                NetClient.Send(new tos_player_gm { cmd = "level " + level });
            m_session.Frames(10);
            if (m_session.Screen().Contains("PanelLevelOpenTip"))
                m_session.Click("PanelLevelOpenTip/btnClose");
            m_session.Click("btnRelation");
            m_session.Frames(20);
            m_session.Click("frame/left/tabs/ToggleMaster");
            m_session.Frames(20);
        }

        [Fact]
        public void ApplyingToARecommendedMasterReachesHim()
        {
            m_session.LogIn();
            Srv.World world = m_session.Server.World;
            Srv.Player me, master;
            // The world is read and written under its own lock, never bare, from the test thread.
            lock (world)
            {
                me = world.Roles("tester")[0];
                // The player is reused if an earlier run already created him, so repeated runs
                // don't add duplicates.
                master = world.FindByName("T4Master") ?? world.Create("acct_T4Master", "T4Master");
                // Kept well above the tester, who is raised only to 10.
                master.data.level = 99;
            }
            OpenMasterTab(me, 10);
            // as a tutor first: a player below his level without a tutor is recommended, and the offer reaches him
            Srv.Player pupil;
            lock (world)
                pupil = world.FindByName("T4Pupil") ?? world.Create("acct_T4Pupil", "T4Pupil");
            // The pupil must be logged in to receive the offer. Disposing logs him out before the
            // tester looks for a master.
            using (RawPlayer other = new RawPlayer(m_session, pupil.account))
            {
                m_session.Click("btns/find_apprentice");
                m_session.Frames(20);
                // Group 1 is the lineN row that holds T4Pupil. The tempered token stops at the
                // next lineN, so a match can't start in an earlier row and run into his.
                Match row = Regex.Match(m_session.Screen(), "(line\\d+)(?:(?!line\\d)[\\s\\S])*name \"T4Pupil\"");
                // On failure, the whole screen dump is the message.
                Assert.True(row.Success, m_session.Screen());
                m_session.Click("PanelMasterRecommend/ScrollRect/content/" + row.Groups[1].Value + "/btn_accept");
                m_session.Frames(10);
                m_session.Type("PanelMasterVerify/InputField", "learn with me");
                m_session.Click("PanelMasterVerify/btnOK");
                m_session.Frames(20);
                m_session.Click("PanelMasterRecommend/btnClose");
                object offer = other.WaitFor("toc_master_apply_info");
                Assert.Equal("learn with me", ((server::p_master_player_data)RawPlayer.Field(offer, "info")).context);
            }
            m_session.Click("btns/find_master");
            m_session.Frames(20);
            string list = m_session.Screen();
            Assert.Contains("name \"T4Master\"", list);
            m_session.Click("PanelMasterRecommend/ScrollRect/content/line0/btn_accept");
            m_session.Frames(10);
            m_session.Type("PanelMasterVerify/InputField", "teach me");
            m_session.Click("PanelMasterVerify/btnOK");
            m_session.Frames(20);
            // Kept before the second attempt, whose error tip replaces this screen.
            string sent = m_session.Screen();
            // the same master again: refused with an error
            m_session.Click("PanelMasterRecommend/ScrollRect/content/line0/btn_accept");
            m_session.Frames(10);
            m_session.Click("PanelMasterVerify/btnOK");
            m_session.Frames(20);
            string again = m_session.Screen();
            m_session.Click("PanelTip/background/btnOk");
            m_session.Click("PanelMasterRecommend/btnClose");
            m_session.Click("PanelFriend/btnback");
            m_session.Frames(10);
            // Checked only after both panels and the friends screen are closed, so a failure
            // leaves the shared session at the hall.
            Assert.Contains("Successfully apply for tutor", sent);
            Assert.Contains("Text \"You have already applied to this tutor.\"", again);
            // A pending application is held on the master's side until he answers.
            lock (world)
                Assert.Contains(me.id, master.masterApplies);
            // the master, logged in, sees the application and accepts it
            using (RawPlayer other = new RawPlayer(m_session, master.account))
            {
                other.Send("tos_master_apply_list");
                object applies = other.WaitFor("toc_master_apply_list");
                Assert.Contains(((server::p_master_player_data[])RawPlayer.Field(applies, "master_list")), a => a.id == me.id && a.context == "teach me");
                other.Send("tos_master_agree_master", "id", me.id, "agree", true);
                Assert.NotNull(other.WaitFor("toc_master_update_info"));
                // Lets the client take the update. The tab is then reopened, because the friends
                // screen was left earlier.
                m_session.Frames(20);
                m_session.Click("btnRelation");
                m_session.Frames(20);
                m_session.Click("frame/left/tabs/ToggleMaster");
                m_session.Frames(20);
                string mine = m_session.Screen();
                m_session.Click("PanelFriend/btnback");
                m_session.Frames(10);
                Assert.Contains("mymasterlist [on]", mine);
                Assert.Contains("name \"T4Master\"", mine);
                lock (world)
                {
                    Assert.Equal(master.id, me.masterId);
                    Assert.Contains(me.id, master.apprentices);
                }
            }
        }

        // The master tasks show the group of the player's side (an apprentice's, else a tutor's), counted by
        // his games; its reward is claimed once and the group is gone.
        [Fact]
        public void MasterTaskGroupCountsGamesAndIsClaimedOnce()
        {
            m_session.LogIn();
            Srv.World world = m_session.Server.World;
            Srv.Player me = MissionTests.Me(m_session), pupil;
            lock (world)
                pupil = world.FindByName("T4Student") ?? world.Create("acct_T4Student", "T4Student");
            // An earlier test may already have given the tester a master; test order isn't fixed,
            // so either side is handled.
            string side = me.masterId != 0 ? "Apprentice" : "Tutor";
            if (side == "Tutor")
                using (RawPlayer other = new RawPlayer(m_session, pupil.account))
                {
                    // As a tutor, the tester needs an apprentice: the offer goes to the pupil, who
                    // agrees.
                    MasterManager.Send_tos_master_apply_apprentice(pupil.id, "");
                    other.WaitFor("toc_master_apply_info");
                    other.Send("tos_master_agree_apprentice", "id", me.id, "agree", true);
                    other.WaitFor("toc_master_update_info");
                }
            // The group's tasks count games, so at least two must have been played.
            while (me.matchCount < 2)
                MissionTests.PlayQuickMatch(m_session);
            OpenMasterTab(me, 5);
            m_session.Click("btns/mastertask_btn");
            m_session.Frames(20);
            string done = m_session.Screen();
            // Read before claiming; the claimed reward tip shows ten of this item.
            int before = MissionTests.Count(m_session, 5005);
            m_session.Click("PanelMasterTask/task_reward/btn_get_reward");
            m_session.Frames(30);
            string claimed = m_session.Screen();
            m_session.Click("PanelRewardItemTipsWithEffect/sure");
            m_session.Click("btns/mastertask_btn");
            m_session.Frames(20);
            string again = m_session.Screen();
            m_session.Click("PanelMasterTask/btnClose");
            m_session.Click("PanelFriend/btnback");
            m_session.Frames(10);
            Assert.Contains("content \"" + side + " tasks: play 2 games\"", done);
            // Within one missionitem, "Play 1 game" must show 1/1 followed by its done tip.
            Assert.Matches("missioindesc \"Play 1 game\"(?:(?!missionitem)[\\s\\S])*Text \"1/1\"\\s+donetips", done);
            Assert.Contains("count \"Upgrade Stonex10\"", claimed);
            Assert.Equal(before + 10, MissionTests.Count(m_session, 5005));
            // Once claimed, the group and its claim button are gone for good.
            Assert.DoesNotContain(side + " tasks", again);
            Assert.DoesNotContain("btn_get_reward", again);
        }
    }
}
