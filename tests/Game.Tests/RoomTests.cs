extern alias server;
using Xunit;

namespace Game.Tests
{
    // Job 11, rooms: the main hall's room button makes the player the leader of a new room; leaving it closes the room.
    [Collection("game")]
    public class RoomTests
    {
        readonly Session m_session;

        public RoomTests(Session session) { m_session = session; }

        [Fact]
        public void CreatedRoomShowsItsLeaderAndClosesWhenLeft()
        {
            m_session.LogIn();
            server::GameServer.World world = m_session.Server.World;
            int rooms = world.rooms.Count;
            m_session.Click("count/btnRoom");
            m_session.Frames(20);
            Assert.Equal(rooms + 1, world.rooms.Count);
            Assert.True(UIManager.IsOpen<PanelPersonRoom>());
            Assert.True(RoomModel.InRoom);
            Assert.Contains(world.rooms.Values, r => r.leader == PlayerSystem.roleId);
            m_session.Click("PanelPersonRoom/back");
            m_session.Frames(5);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
            Assert.Equal(rooms, world.rooms.Count);
            Assert.False(RoomModel.InRoom);
            Assert.False(UIManager.IsOpen<PanelPersonRoom>());
        }
    }
}
