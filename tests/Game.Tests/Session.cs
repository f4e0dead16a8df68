extern alias server;
global using NetClient = 졶.점;
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The running program, once for the whole run: the game-server stand-in on the port that the
    /// client's server list names, and Driver booted by the player host as the engine boots it.</summary>
    public sealed class Session : IDisposable
    {
        public readonly server::GameServer.Server Server;
        public readonly StringWriter Output = new StringWriter();
        /// <summary>The screen after the boot chain ran, before anyone logged in.</summary>
        public readonly string BootScreen;
        /// <summary>The screen right after the first login, before its popups were closed.</summary>
        public string LoginScreen;
        bool m_loggedIn;

        public Session()
        {
            // A fresh device: nothing kept from an earlier run (PlayerPrefs, saved files).
            EngineHost.DataRoot = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            string port = Environment.GetEnvironmentVariable("GAMESERVER_PORT");
            Server = new server::GameServer.Server(string.IsNullOrEmpty(port) ? server::GameServer.Program.DefaultPort : int.Parse(port));
            Server.Start();
            Assert.NotNull(Player.Host.Boot(Output));
            Frames(60);
            BootScreen = Screen();
        }

        /// <summary>Logs in from the hall as a player does: a name, the login button, then frames.</summary>
        public string LogIn()
        {
            if (!m_loggedIn)
            {
                Type("PanelHall/simulateLogin/inputAccount", "tester");
                Click("PanelHall/simulateLogin/btnLogin");
                Frames(60);
                LoginScreen = Screen();
                m_loggedIn = true;
            }
            // Reward popups an earlier test left open are closed as a player closes them, one after the other.
            foreach (string close in new[] { "PanelNewHeroSkinShare/btnObj/btnOk", "PanelRewardItemTipsWithEffect/sure", "PanelRankLevelLastSeason/btnNext", "PanelRankLevelNewSeason/btnNext" })
            {
                for (int i = 0; i < 5 && Player.Host.Find(close) != null; i++)
                {
                    Click(close);
                    Frames(10);
                }
            }
            return Screen();
        }

        public void Frames(int n) { Player.Host.Frames(n); }

        public string Screen() { return Player.Host.Screen(); }

        public void Click(string path) { Assert.True(Player.Host.Click(path, Output), Output.ToString()); }

        public void Type(string path, string text) { Assert.True(Player.Host.TypeText(path, text, Output), Output.ToString()); }

        public void Dispose()
        {
            EngineHost.Reset();
            Server.Stop();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<Session> { }
}
