extern alias server;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // Creating a team from the create-team screen makes the player its leader on the server; an invite shows its tip;
    // an application joins at once or waits for the leader as the team's verify_join says.
    [Collection("game")]
    public class TeamTests
    {
        readonly Session m_session;

        public TeamTests(Session session) { m_session = session; }

        [Fact]
        public void CreateTeamMakesPlayerLeader()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            PanelCreateTeam.open();
            m_session.Frames(20);
            m_session.Type("PanelCreateTeam/root/msg/line_1/txt_input", "t3team");
            m_session.Click("PanelCreateTeam/root/btn_ok");
            m_session.Frames(60);
            Assert.NotEqual(0, me.teamId);
            server::GameServer.Team team = m_session.Server.World.teams[me.teamId];
            Assert.Equal("t3team", team.name);
            Assert.Equal(me.id, team.leader);
            Assert.True(TeamModel.EnteredTeam());
            // an invite (here to the player's own id) pops the invite tip with the inviter's rank title
            TeamModel.InvitePlayer(me.id);
            m_session.Frames(20);
            Assert.Matches("txtDuanWei \"[A-Za-z]+\\d*\"", m_session.Screen());
            UIManager.HidePanel<PanelInviteTip>();
            // a second player lists the team, joins it and talks in it; the leader sees him and answers
            lock (m_session.Server.World)
                if (m_session.Server.World.FindByName("T4Mate") == null)
                    m_session.Server.World.Create("acct_T4Mate", "T4Mate");
            using (RawPlayer mate = new RawPlayer(m_session, "acct_T4Mate"))
            {
                mate.Send("tos_team_list", "page", 1);
                object listed = mate.WaitFor("toc_team_list");
                Assert.Contains(((System.Array)RawPlayer.Field(listed, "teams")).Cast<object>(), t => (string)RawPlayer.Field(t, "team_name") == "t3team");
                mate.Send("tos_team_apply", "team_id", me.teamId);
                // the team waives verification (the create screen's first choice, verify_join 1): he joins at once
                Assert.NotNull(mate.WaitFor("toc_team_join"));
                m_session.Frames(20);
                Assert.DoesNotContain("PanelInviteTip", m_session.Screen());
                PanelTeamHall.open();
                m_session.Frames(20);
                m_session.Click("ToggleMyTeam");
                m_session.Frames(20);
                mate.Send("tos_team_chat", "msg", "t4 team hi");
                Assert.NotNull(mate.WaitFor("toc_team_chat"));
                m_session.Frames(5);
                string myTeam = m_session.Screen();
                m_session.Type("PanelTeamChat/input/InputField", "t4 hi mate");
                m_session.Click("PanelTeamChat/input/send_back");
                Assert.NotNull(mate.WaitFor("toc_team_chat", "msg", "t4 hi mate"));
                m_session.Click("ToggleTeamList");
                m_session.Frames(20);
                // a tap on the team's row in the list shows its members, the mate among them
                UnityEngine.Transform rows = Player.Host.Find("PanelTeamList/ScrollDataGrid/content").transform;
                int row = Enumerable.Range(0, rows.childCount).First(i => rows.GetChild(i).gameObject.activeSelf && rows.GetChild(i).Find("txt_team_name").GetComponent<UnityEngine.UI.Text>().text == "t3team");
                m_session.Click("PanelTeamList/ScrollDataGrid/content/" + rows.GetChild(row).name);
                m_session.Frames(20);
                Assert.Contains("txt_name \"T4Mate\"", m_session.Screen());
                m_session.Click("PanelTeamDetail/mask");
                m_session.Frames(10);
                // the settings' verification list: its third item, "Verification required" (3)
                m_session.Click("PanelTeamList/btn_setUp");
                m_session.Frames(20);
                Assert.True(Player.Host.Pick("PanelCreateTeam/root/msg/line_2/need_check", 2, m_session.Output), m_session.Output.ToString());
                m_session.Click("PanelCreateTeam/root/btn_ok");
                m_session.Frames(30);
                Assert.Equal(3, team.verify_join);
                m_session.Click("PanelTeamHall/root/btnBack");
                m_session.Frames(10);
                Assert.Contains("T4Mate", myTeam);
                Assert.Contains("t4 team hi</color>\"", myTeam);
                // he leaves and applies again: the leader's invite tip takes it
                mate.Send("tos_team_leave", "msg", "");
                m_session.Frames(20);
                mate.Send("tos_team_apply", "team_id", me.teamId);
                m_session.Frames(20);
                Assert.Contains("txtName \"T4Mate\"", m_session.Screen());
                Assert.Equal(1, mate.Count("toc_team_join"));
                m_session.Click("PanelInviteTip/view/btnOk");
                for (int i = 0; i < 50 && mate.Count("toc_team_join") < 2; i++)
                    m_session.Frames(5);
                Assert.Equal(2, mate.Count("toc_team_join"));
            }
            m_session.Frames(10);
            TeamModel.LeaveTeam();
            m_session.Frames(60);
            Assert.Equal(0, me.teamId);
        }
    }
}
