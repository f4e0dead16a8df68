extern alias server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class SettingsTests
    {
        readonly Session m_session;

        public SettingsTests(Session session) { m_session = session; }

        // The hall's settings open the parameter page; a crosshair choice goes into the
        // battle parameters, and the city option is saved on the server.
        [Fact]
        public void SettingsChangeTheCrosshairAndSaveOptions()
        {
            m_session.LogIn();
            server::GameServer.Player me = m_session.Server.World.Get(PlayerSystem.roleId);
            OpenSettings();
            const string page = "PanelParamSetting/frame/ScrollDataGrid/content/offen/";
            m_session.Click(page + "SetCrosshairs/circle");
            Assert.Equal(0.3f, GlobalBattleParams.singleton.GetBattleParam("CrossType"));
            m_session.Click(page + "SetCrosshairs/crosshairsPoint");
            Assert.Equal(0.1f, GlobalBattleParams.singleton.GetBattleParam("CrossType"));

            m_session.Click(page + "ShowCity/show");
            m_session.Frames(10);
            Assert.Equal(1, me.options["opt:area"]);
            m_session.Click(page + "ShowCity/hide");
            m_session.Frames(10);
            Assert.Equal(0, me.options["opt:area"]);

            m_session.Click("PanelParamSetting/btnClose");
            m_session.Frames(10);
            Assert.DoesNotContain("PanelSetting", m_session.Screen());
        }

        // Opens the hall's settings; the fire-mode guide the first open starts is followed as a player does.
        void OpenSettings()
        {
            m_session.Click("PanelHall/Setting");
            m_session.Frames(30);
            if (!UIManager.IsOpen<PanelGuideSetting>())
                return;
            m_session.Click("PanelGuideSetting/frame/shotSetGroup/noMovingshot/Button");
            m_session.Click("PanelGuideSetting/btnClose");
            m_session.Frames(5);
        }

        static bool IsOn(string path) { return Player.Host.Find(path).GetComponent<Toggle>().isOn; }

        // Slid values, the hand toggles (one of a pair) and a hero's aim assist read the same after the
        // settings are closed and opened again; the music volume follows.
        [Fact]
        public void SettingsAreKeptAfterCloseAndReopen()
        {
            m_session.LogIn();
            const string page = "PanelParamSetting/frame/ScrollDataGrid/content/offen/";
            const string row = "PanelAutoAimSetting/frame/ScrollDataGrid/content/render1/KnifeAutoAim/";
            OpenSettings();
            float sensity = GlobalBattleParams.singleton.GetBattleParam("Sensity"), music = AudioManager.MusicVolume;
            Player.Host.Slide(page + "Sensity/SensitySlider", 0.3f, m_session.Output);
            Player.Host.Slide(page + "Music/MusicSlider", 0.25f, m_session.Output);
            m_session.Click(page + "HandTypeBtn/leftHand");
            Assert.False(IsOn(page + "HandTypeBtn/rightHand"));
            m_session.Click(page + "KnifeAutoAim/Setting");
            m_session.Frames(20);
            m_session.Click(row + "CloseKnifeAutoAim");
            Assert.False(IsOn(row + "OpenKnifeAutoAim"));
            m_session.Click("PanelAutoAimSetting/frame/background/btnlist/btnOk");
            m_session.Click("PanelParamSetting/btnClose");
            m_session.Frames(20);

            OpenSettings();
            Assert.Equal(0.3f, Player.Host.Find(page + "Sensity/SensitySlider").GetComponent<Slider>().value);
            Assert.Equal(0.25f, AudioManager.MusicVolume);
            Assert.True(IsOn(page + "HandTypeBtn/leftHand"));
            m_session.Click(page + "KnifeAutoAim/Setting");
            m_session.Frames(20);
            Assert.True(IsOn(row + "CloseKnifeAutoAim"));
            m_session.Click(row + "OpenKnifeAutoAim");
            m_session.Click("PanelAutoAimSetting/frame/background/btnlist/btnOk");
            Player.Host.Slide(page + "Sensity/SensitySlider", sensity, m_session.Output);
            Player.Host.Slide(page + "Music/MusicSlider", music, m_session.Output);
            m_session.Click(page + "HandTypeBtn/rightHand");
            m_session.Click("PanelParamSetting/btnClose");
            m_session.Frames(10);
        }

        // Each pair of options shows one side on at a time, and the choice reads the same after the
        // settings are closed and opened again.
        [Fact]
        public void PairedOptionsShowOneSideOnAndKeepIt()
        {
            m_session.LogIn();
            const string page = "PanelParamSetting/frame/ScrollDataGrid/content/offen/";
            string[][] pairs = {
                new[] { "BattleAutoAudioGroup/AudioOff", "BattleAutoAudioGroup/AudioOn" },
                new[] { "SetCrosshairs/crosshairs", "SetCrosshairs/circle" },
                new[] { "HighPerformance/OpenHighPerformance", "HighPerformance/CloseHighPerformance" },
                new[] { "KnifeAutoAim/CloseKnifeAutoAim", "KnifeAutoAim/OpenKnifeAutoAim" },
                new[] { "ShowCity/show", "ShowCity/hide" } };
            OpenSettings();
            foreach (string[] pair in pairs)
            {
                m_session.Click(page + pair[0]);
                m_session.Click(page + pair[1]);
                Assert.False(IsOn(page + pair[0]), pair[0]);
            }
            m_session.Click("PanelParamSetting/btnClose");
            m_session.Frames(20);
            OpenSettings();
            foreach (string[] pair in pairs)
                Assert.True(!IsOn(page + pair[0]) && IsOn(page + pair[1]), pair[1]);
            m_session.Click("PanelParamSetting/btnClose");
            m_session.Frames(20);
        }

        // Restore Default (the defaults a fresh device starts with) turns one crosshair and one fight
        // direction on.
        [Fact]
        public void RestoreDefaultTurnsOnOneCrosshairAndOneFightDirection()
        {
            m_session.LogIn();
            const string page = "PanelParamSetting/frame/ScrollDataGrid/content/offen/";
            OpenSettings();
            m_session.Click(page + "SetCrosshairs/circle");
            m_session.Click(page + "ShowFightDirection/hide");
            m_session.Click("PanelParamSetting/frame/RestoreDefault");
            Assert.True(IsOn(page + "SetCrosshairs/crosshairsPoint") && !IsOn(page + "SetCrosshairs/circle"));
            Assert.True(IsOn(page + "ShowFightDirection/bottomRight") && !IsOn(page + "ShowFightDirection/hide"));
            m_session.Click("PanelParamSetting/btnClose");
            m_session.Frames(20);
        }

        // In the battle's hero pick, Escape opens the exit menu and its game settings; after their Return
        // Escape opens the menu again and the settings read the typed value (above 1: the slider's range,
        // assets/Views.txt). Back in the hall, no login form shows.
        [Fact]
        public void EscapeInBattleOpensTheGameSettingsAgain()
        {
            BattleTests battle = new BattleTests(m_session);
            m_session.LogIn();
            m_session.Click("PanelMain2/count/btnPVP");
            Assert.True(battle.WaitFor("PanelSelectHero"), m_session.Screen());
            const string slider = "PanelGameSetting/Setting/SettingContent/Sensitive/Slider";
            Player.Host.Key("Escape", 1);
            m_session.Frames(10);
            m_session.Click("PanelGameExit/background/btnlist/selectBtn");
            m_session.Frames(10);
            m_session.Type(slider + "/InputField", "3");
            m_session.Click("PanelGameSetting/Setting/ReturnBtn");
            m_session.Frames(10);
            Assert.DoesNotContain("PanelGameExit", m_session.Screen());
            Player.Host.Key("Escape", 1);
            m_session.Frames(10);
            Assert.Contains("PanelGameExit", m_session.Screen());
            m_session.Click("PanelGameExit/background/btnlist/selectBtn");
            m_session.Frames(10);
            Assert.Equal(3f, Player.Host.Find(slider).GetComponent<Slider>().value);
            m_session.Click("PanelGameSetting/Setting/ReturnBtn");
            m_session.Frames(10);
            // the week's free hero (Medic), so no hero is given the player
            m_session.Click("PanelSelectHero/count/Heros/content/btnHero1003");
            m_session.Frames(10);
            m_session.Click("PanelSelectHero/count/btnOK");
            Assert.True(battle.WaitFor("PanelSBattle"), m_session.Screen());
            battle.EndAndLeave();
            Assert.DoesNotContain("simulateLogin", m_session.Screen());
        }
    }
}
