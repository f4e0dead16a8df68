extern alias server;
using System.Linq;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    // A room with a robot, the fight link to the battle stand-in (life, shots, death,
    // revive, ammo, a kill's hero broadcast), cancelling a search and the leisure mode.
    [Collection("game")]
    public class FightTests
    {
        readonly Session m_session;

        public FightTests(Session session) { m_session = session; }

        bool WaitFor(string text, int rounds = 40)
        {
            for (int i = 0; i < rounds && !m_session.Screen().Contains(text); i++)
                m_session.Frames(50);
            return m_session.Screen().Contains(text);
        }

        /// <summary>A room with the Team Battle rule and a robot added on side 2, started; the week's
        /// free hero (Medic, owned by nobody) picked unless pick is false.</summary>
        void EnterRobotRoom(bool pick = true)
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/btnRoom");
            m_session.Frames(30);
            m_session.Click("PanelPersonRoom/modeBtn");
            m_session.Frames(10);
            m_session.Click("PanelPersonRoom/model_1/content/render0");
            m_session.Frames(10);
            m_session.Click("PanelPersonRoom/model_2/content/render0");
            m_session.Frames(10);
            m_session.Click("PanelPersonRoom/modeBtn");
            m_session.Frames(30);
            m_session.Click("PanelPersonRoom/addAi_2_Btn");
            m_session.Frames(30);
            Assert.Contains("name_txt \"Robot 1\"", m_session.Screen());
            m_session.Click("PanelPersonRoom/startMatchBtn");
            Assert.True(WaitFor("PanelSelectHero"), m_session.Screen());
            if (pick)
                PickMedic();
        }

        void PickMedic()
        {
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            m_session.Frames(10);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(WaitFor("PanelSBattle"), m_session.Screen());
            m_session.Frames(90);
        }

        /// <summary>Leaves the battle from its settings, back to the room, and leaves the room.</summary>
        void Leave()
        {
            m_session.Click("PanelSBattle/setting_btn");
            m_session.Frames(30);
            m_session.Click("PanelParamSetting/frame/quit");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            Assert.True(WaitFor("PanelPersonRoom"), m_session.Screen());
            m_session.Click("PanelPersonRoom/back");
            m_session.Frames(5);
            m_session.Click("PanelTip/background/btnOk");
            m_session.Frames(20);
        }

        static HeroBase Robot()
        {
            return global::졶.WorldManager.singleton.GetHeroList().FirstOrDefault(h => h != HeroMain.singleton);
        }

        // The robot added on side 2 stands in the battle as a hero of the other side.
        [Fact]
        public void RobotRoomStartsWithTheRobotOnTheOtherSide()
        {
            EnterRobotRoom();
            HeroBase robot = Robot();
            Assert.NotNull(robot);
            Assert.NotEqual(HeroMain.singleton.heroData.camp, robot.heroData.camp);
            Assert.True(robot.heroData.alive);
            Leave();
        }

        // During the hero pick the fight link's first answer tells where the heroes stand: the robot's place
        // comes as a move, which ends the client's idle check of the link.
        [Fact]
        public void HeroPickHearsWhereTheRobotStands()
        {
            EnterRobotRoom(false);
            m_session.Frames(30);
            Assert.NotEqual(0f, Robot().lastRecvUDPTime);
            PickMedic();
            Leave();
        }

        // The hero pick counts down the rule's begin time (Team Battle: 30 s) and the battle's clock starts at 0.
        [Fact]
        public void HeroPickCountsDownAndTheClockStartsAtZero()
        {
            EnterRobotRoom(false);
            Assert.Matches("StartPlayCD\\s+CD \"(2[0-9]|30)\"", m_session.Screen());
            PickMedic();
            Assert.Matches("Time \"00:[0-2][0-9]\"", m_session.Screen());
            Leave();
        }

        // The picked hero spawns with its full life on the HUD.
        [Fact]
        public void PickedHeroSpawnsWithFullLife()
        {
            EnterRobotRoom();
            Assert.Equal(175, HeroMain.singleton.heroData.CurLife);
            Assert.Contains("Hp \"175<size=14> <color=#45DFA9FF>/</color> 175</size>\"", m_session.Screen());
            Leave();
        }

        void Hold(string path, int frames)
        {
            Assert.True(Player.Host.Hold(path, frames, m_session.Output), m_session.Output.ToString());
        }

        // Holding fire at the robot lowers its life by the bullet's damage until it dies (a
        // kill for the player), and it revives with full life after the rule's revive time.
        [Fact]
        public void ShotsKillTheRobotAndItRevives()
        {
            EnterRobotRoom();
            HeroBase robot = Robot();
            int full = robot.heroData.CurLife;
            Hold("PanelSBattle/Aim", 5);
            m_session.Frames(10);
            Assert.InRange(robot.heroData.CurLife, 1, full - 1);
            for (int i = 0; i < 20 && robot.heroData.alive; i++)
                Hold("PanelSBattle/Aim", 10);
            m_session.Frames(10);
            Assert.False(robot.heroData.alive);
            Assert.Equal(1, HeroMain.singleton.heroData.TotalKillNum);
            Assert.Contains("Killed <color=#f64440>Robot 1</color>", m_session.Screen());
            // the revive time is the server's, in real seconds
            for (int i = 0; i < 100 && !robot.heroData.alive; i++)
            {
                m_session.Frames(5);
                Thread.Sleep(100);
            }
            Assert.True(robot.heroData.alive);
            Assert.Equal(full, robot.heroData.CurLife);
            Leave();
        }

        // A finger's drag on the joystick (in the editor the mouse with Alpha1 is the touch) walks the hero
        // aside on the scene's floor, off the line to the robot: the stand-in's hit test then misses it.
        [Fact]
        public void JoystickDragMovesTheHeroOnTheGround()
        {
            EnterRobotRoom();
            HeroBase robot = Robot();
            int full = robot.heroData.CurLife;
            Assert.True(Player.Host.Run("drag PanelSBattle/JoystickBackNew 100 0 60 200 200 Alpha1", m_session.Output));
            m_session.Frames(10);
            Assert.True(HeroMain.singleton.position.x > 5f, HeroMain.singleton.position.ToString());
            Assert.InRange(HeroMain.singleton.position.y, -0.05f, 0.05f);
            Hold("PanelSBattle/Aim", 2);
            m_session.Frames(10);
            Assert.Equal(full, robot.heroData.CurLife);
            Leave();
        }

        // With a hero broadcast card in use, killing the robot shows the card's broadcast to the battle.
        [Fact]
        public void KillShowsTheHeroBroadcast()
        {
            m_session.LogIn();
            NetClient.Send(new tos_player_gm { cmd = "add_item 5211 1" });
            m_session.Frames(10);
            m_session.Click("PanelMain2/count/rightBarContent/btnBroadCast");
            m_session.Frames(30);
            m_session.Click("PanelHeroBroadCast/smallbg/panelgroup/broadPanel/HeroTab/content/tabhas");
            m_session.Frames(10);
            m_session.Click("PanelHeroBroadCast/smallbg/panelgroup/broadPanel/HeroCardGrid/content/itemBroadcast0/Button");
            m_session.Frames(30);
            m_session.Click("PanelHeroBroadCast/back");
            m_session.Frames(10);
            EnterRobotRoom();
            HeroBase robot = Robot();
            for (int i = 0; i < 20 && robot.heroData.alive; i++)
                Hold("PanelSBattle/Aim", 10);
            m_session.Frames(5);
            Assert.True(UIManager.IsOpen<PanelBattleBoardCast>());
            Assert.Contains("Text \"Eliminated\"", m_session.Screen());
            Leave();
        }

        // Firing takes ammo from the clip on the HUD, and the reload button fills it again.
        [Fact]
        public void FiringSpendsAmmoAndReloadRefills()
        {
            EnterRobotRoom();
            Hold("PanelSBattle/Aim", 10);
            m_session.Frames(5);
            Assert.DoesNotContain("BulletNum \"30 ", m_session.Screen());
            Hold("PanelSBattle/ReloadBullet", 2);
            m_session.Frames(90);
            Assert.Contains("BulletNum \"30 ", m_session.Screen());
            Leave();
        }

        // A quick match cancelled while it searches never starts.
        [Fact]
        public void CancelledMatchDoesNotStart()
        {
            m_session.LogIn();
            m_session.Click("PanelMain2/count/btnPVP");
            m_session.Frames(60);
            m_session.Click("PanelMatchingTips/frame/Button");
            m_session.Frames(30);
            Assert.DoesNotContain("PanelMatchingTips", m_session.Screen());
            m_session.Frames(1000);
            Assert.False(global::졶.WorldManager.singleton.IsInBattle());
            Assert.DoesNotContain("PanelSelectHero", m_session.Screen());
        }

        // The leisure (street) mode's featured mode searches and starts a match with its groups' rules.
        [Fact]
        public void LeisureModeStartsAMatch()
        {
            m_session.LogIn();
            while (PlayerSystem.roleData.level < 3)
                GmTests.Run(m_session, "role", "level " + (PlayerSystem.roleData.level + 1));
            m_session.Click("PanelMain2/count/btnJieji");
            m_session.Frames(30);
            m_session.Click("PanelStreetMode/BigStreetMode");
            Assert.True(WaitFor("PanelSelectHero"), m_session.Screen());
            Assert.Equal("killall", global::졶.WorldManager.singleton.GetGameRule());
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            m_session.Frames(10);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(WaitFor("PanelSBattle"), m_session.Screen());
            m_session.Click("PanelSBattle/setting_btn");
            m_session.Frames(30);
            m_session.Click("PanelParamSetting/frame/quit");
            m_session.Frames(10);
            m_session.Click("PanelTip/background/btnOk");
            Assert.True(WaitFor("PanelMain2"), m_session.Screen());
        }
    }
}
