extern alias server;
using Xunit;

namespace Game.Tests
{
    // Job 12: creating a team from the create-team screen makes the player its leader on the server; an invite shows its tip.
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
            TeamModel.LeaveTeam();
            m_session.Frames(60);
            Assert.Equal(0, me.teamId);
        }
    }
}
