extern alias server;
using Xunit;
using Srv = server::GameServer;

namespace Game.Tests
{
    // Corps, through PanelCorpsList, PanelCorpsCreate, PanelCorps and CorpsDataManager: sign-in, applications, the match.
    [Collection("game")]
    public class CorpsTests
    {
        readonly Session m_session;

        public CorpsTests(Session session) { m_session = session; }

        [Fact]
        public void CreatedCorpsOpensAndItsLeaderEditsTheNotice()
        {
            m_session.LogIn();
            Srv.World world = m_session.Server.World;
            Srv.Player me;
            lock (world)
                me = world.Roles("tester")[0];
            Assert.Equal(0L, me.corpsId);
            if (me.data.level < 10)
                NetClient.Send(new tos_player_gm { cmd = "level 10" });
            m_session.Frames(10);
            if (m_session.Screen().Contains("PanelLevelOpenTip"))
                m_session.Click("PanelLevelOpenTip/btnClose");
            m_session.Click("btnCorps");
            m_session.Frames(20);
            m_session.Click("my_corps");
            m_session.Frames(10);
            m_session.Type("PanelCorpsCreate/name_txt", "T4Wolves");
            m_session.Click("PanelCorpsCreate/confirm_btn");
            m_session.Frames(30);
            string screen = m_session.Screen();
            m_session.Click("PanelTip/background/btnOk");
            // the leader edits the announcement
            m_session.Click("annouce/edit_btn");
            m_session.Frames(10);
            m_session.Type("PanelBulitin/notice_txt", "T4 meets at nine");
            m_session.Click("PanelBulitin/confirm_btn");
            m_session.Frames(20);
            string edited = m_session.Screen();
            // the log holds the founding and the notice
            m_session.Click("PanelCorps/left/bottom_btns/common_btns/log_btn");
            m_session.Frames(20);
            string log = m_session.Screen();
            m_session.Click("PanelCorpsLog/background/btnOk");
            // the leader renames it with a corps rename card
            NetClient.Send(new tos_player_gm { cmd = "add_item 9400 1" });
            m_session.Frames(10);
            m_session.Click("PanelCorps/left/middle_info/corps_info/logo/btnRename");
            m_session.Frames(10);
            m_session.Type("PanelCorpsRename/name_txt", "T4Hounds");
            m_session.Click("PanelCorpsRename/confirm_btn");
            m_session.Frames(20);
            string renamed = m_session.Screen();
            // the shop lists the corps coin rows
            m_session.Click("PanelCorps/left/top_tab/grid/ToggleCorpsShop");
            m_session.Frames(20);
            string shop = m_session.Screen();
            m_session.Click("PanelCropsShop/btnback");
            m_session.Frames(10);
            // the corps sign-in shows the reward of the leader's score title
            m_session.Click("PanelCorps/left/bottom_btns/common_btns/sign_btn");
            m_session.Frames(20);
            string signed = m_session.Screen();
            m_session.Click("PanelRewardItemTipsWithEffect/sure");
            m_session.Frames(10);
            // an application waits for the leader, who approves it in manage's apply list
            Srv.Player applicant;
            lock (world)
                applicant = world.FindByName("T30Applicant") ?? world.Create("acct_T30Applicant", "T30Applicant");
            using (RawPlayer other = new RawPlayer(m_session, applicant.account))
            {
                other.Send("tos_corps_apply_enter", "corps_id", me.corpsId);
                Assert.False((bool)RawPlayer.Field(other.WaitFor("toc_corps_apply_enter"), "is_preparing"));
                m_session.Frames(20);
                Assert.Equal(0L, applicant.corpsId);
                m_session.Click("PanelCorps/right/top_info/manage_btn");
                m_session.Frames(20);
                m_session.Click("PanelCorpsManage/frame_corps_members/operation/apply");
                m_session.Frames(20);
                // the list selects its first application
                Assert.Contains("name \"T30Applicant\"", m_session.Screen());
                m_session.Click("PanelCorpsApply/agree_btn");
                Assert.NotNull(other.WaitFor("toc_corps_data"));
                m_session.Frames(20);
                m_session.Click("PanelCorpsApply/close_btn");
                m_session.Click("PanelCorpsManage/back");
                m_session.Frames(10);
                Assert.Equal(me.corpsId, applicant.corpsId);
            }
            // the corps match: the leader's team of one starts it and enters the battle with a hero
            m_session.Click("PanelCorps/left/top_tab/grid/ToggleCorpsMatch");
            m_session.Frames(20);
            m_session.Click("PanelCorpsMatch/startMatchBtn");
            BattleTests battle = new BattleTests(m_session);
            Assert.True(battle.WaitFor("PanelSBattle"), m_session.Screen());
            m_session.Frames(100);
            Assert.True(HeroMain.singleton.heroData.alive);
            battle.EndAndLeave();
            m_session.Frames(10);
            Srv.Corps corps;
            lock (world)
                corps = world.corps[me.corpsId];
            Assert.Equal("T4Hounds", corps.data.name);
            Assert.Equal(me.id, corps.data.leader_id);
            Assert.Equal(corps.data.max_member, CorpsDataManager.m_corpsData.max_member);
            Assert.Equal("T4 meets at nine", corps.data.notice);
            Assert.Contains("PanelCorps", screen);
            Assert.Contains("name \"T4Wolves\"", screen);
            Assert.Contains("Your Corps is successfully created!", screen);
            Assert.Contains("notice \"T4 meets at nine\"", edited);
            Assert.Contains("joined the corps. Welcome!\"", log);
            Assert.Contains("released new notice\"", log);
            Assert.Contains("Successfully renamed", renamed);
            Assert.Contains("name \"Upgrade Stone\"", shop);
            Assert.Contains("count \"Upgrade Stonex3\"", signed);
            Assert.DoesNotContain(me.items, i => i.item_id == 9400);
        }

        // The player joins another's corps and its match team; his ready is sent (the corps match event 1701
        // is on) and the captain's start takes the team of two into the battle.
        [Fact]
        public void MemberReadyLetsTheCaptainStartTheMatch()
        {
            m_session.LogIn();
            Srv.World world = m_session.Server.World;
            Srv.Player me = MallTests.Me(m_session), captain;
            // the player leaves a corps the other test made (and this one's at the end): that test starts without one
            if (me.corpsId != 0)
                NetClient.Send(new tos_corps_quit());
            lock (world)
                captain = world.FindByName("T34Captain") ?? world.Create("acct_T34Captain", "T34Captain");
            using (RawPlayer other = new RawPlayer(m_session, captain.account))
            {
                other.Send("tos_corps_create_corps", "corps_name", "T34Pack");
                Assert.NotNull(other.WaitFor("toc_corps_create_corps"));
                other.Send("tos_corps_team_create");
                JoinAndOpenMatchTab(other, captain, me);
                m_session.Click("PanelCorpsMatch/readyBtn");
                m_session.Frames(10);
                lock (world)
                    Assert.True(world.corps[me.corpsId].team.Find(p => p.id == me.id).ready);
                other.Send("tos_corps_team_ready", "ready", true);
                BattleTests battle = new BattleTests(m_session);
                Assert.True(battle.WaitFor("PanelSBattle"), m_session.Screen());
                battle.EndAndLeave();
            }
            NetClient.Send(new tos_corps_quit());
            m_session.Frames(10);
            Assert.False(CorpsDataManager.IsJoinCorps());
        }

        // The player captains the match team of another's corps; his start with a member not ready shows
        // the stop button in its place, whose click withdraws his ready and shows the start button again.
        [Fact]
        public void CaptainStopsTheMatchHeStarted()
        {
            m_session.LogIn();
            Srv.World world = m_session.Server.World;
            Srv.Player me = MallTests.Me(m_session), member;
            if (me.corpsId != 0)
                NetClient.Send(new tos_corps_quit());
            lock (world)
                member = world.FindByName("T34Member") ?? world.Create("acct_T34Member", "T34Member");
            using (RawPlayer other = new RawPlayer(m_session, member.account))
            {
                other.Send("tos_corps_create_corps", "corps_name", "T34Stop");
                Assert.NotNull(other.WaitFor("toc_corps_create_corps"));
                JoinAndOpenMatchTab(other, member, me);
                other.Send("tos_corps_team_create");
                m_session.Frames(10);
                m_session.Click("PanelCorpsMatch/startMatchBtn");
                m_session.Frames(10);
                m_session.Click("PanelCorpsMatch/stopMatchBtn");
                m_session.Frames(10);
                lock (world)
                    Assert.False(world.corps[me.corpsId].team.Find(p => p.id == me.id).ready);
                Assert.NotNull(UnityEngine.GameObject.Find("PanelCorpsMatch/startMatchBtn"));
            }
            NetClient.Send(new tos_corps_quit());
            m_session.Frames(10);
            m_session.Click("PanelCorpsList/btnback");
            m_session.Frames(10);
        }

        // The player applies to the corps of owner (signed in as other), is let in and opens its match tab.
        void JoinAndOpenMatchTab(RawPlayer other, Srv.Player owner, Srv.Player me)
        {
            NetClient.Send(new tos_corps_apply_enter { corps_id = owner.corpsId });
            m_session.Frames(10);
            other.Send("tos_corps_agree_apply", "apply_id", me.id);
            Assert.NotNull(other.WaitFor("toc_corps_agree_apply"));
            m_session.Frames(10);
            m_session.Click("btnCorps");
            m_session.Frames(20);
            m_session.Click("PanelCorps/left/top_tab/grid/ToggleCorpsMatch");
            m_session.Frames(20);
        }
    }
}
