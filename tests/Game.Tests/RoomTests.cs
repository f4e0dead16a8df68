extern alias server;
using Xunit;

namespace Game.Tests
{
    // Rooms: the main hall's room button makes the player the leader of a new room; leaving it closes the room.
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
            // Other tests may leave rooms open, so counts are relative.
            int rooms = world.rooms.Count;
            m_session.Click("count/btnRoom");
            m_session.Frames(20);
            Assert.Equal(rooms + 1, world.rooms.Count);
            Assert.True(UIManager.IsOpen<PanelPersonRoom>());
            Assert.True(RoomModel.InRoom);
            // The new room's leader is the tester.
            Assert.Contains(world.rooms.Values, r => r.leader == PlayerSystem.roleId);
            m_session.Click("PanelPersonRoom/back");
            m_session.Frames(5);
            // Leaving asks for confirmation first.
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
            // The room is removed, not just left.
            Assert.Equal(rooms, world.rooms.Count);
            Assert.False(RoomModel.InRoom);
            Assert.False(UIManager.IsOpen<PanelPersonRoom>());
        }

        // Street mode's filter is saved with its four mode groups picked (ConfigMisc jokematch_group_num).
        [Fact]
        public void StreetModeFilterSavesWithFourGroups()
        {
            m_session.LogIn();
            // Street mode needs level 3.
            if (PlayerSystem.roleData.level < 3)
                NetClient.Send(new tos_player_gm { cmd = "level 3" });
            m_session.Frames(10);
            if (m_session.Screen().Contains("PanelLevelOpenTip"))
                m_session.Click("PanelLevelOpenTip/btnClose");
            m_session.Click("count/btnJieji");
            m_session.Frames(30);
            m_session.Click("PanelStreetMode/BigStreetMode/Button");
            m_session.Frames(30);
            // all groups off, then all on
            m_session.Click("PanelStreetModeGroup/frame/allmode");
            m_session.Click("PanelStreetModeGroup/frame/allmode");
            m_session.Click("PanelStreetModeGroup/frame/ButtonSure");
            m_session.Frames(10);
            string screen = m_session.Screen();
            m_session.Click("PanelStreetMode/btnback");
            m_session.Frames(20);
            // The newline limits the match to the group panel's own line.
            Assert.DoesNotContain("PanelStreetModeGroup\n", screen);
            // Saved in this order, exactly the four groups.
            Assert.Equal(new[] { "killall", "team_pvp", "ow", "ow_teach" }, PanelStreetMode.rule);
        }
    }
}
