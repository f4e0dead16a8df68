/*
 * Checks the updater end to end. The package's StreamingAssets are copied into a release folder
 * that the update server serves, then the player process is started three times against one device
 * folder. Each run's printed screens and the files written under the device's data folder are
 * asserted on: the first run downloads everything, the second only the changed patch.txt, the
 * third nothing. Start writes each run's script, points TMPDIR at the device and http_proxy at the
 * update server's port, and returns stdout followed by stderr.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The package's start: the player started at the updater (its own process, as the package is its own
    /// start) against the update-server stand-in, on a fresh device.</summary>
    public class UpdateTests
    {
        // The first start downloads what the package lacks (the built game among it), checks it, writes the
        // version files and starts the game from the downloaded bytes; a file changed on the server is then
        // downloaded alone; then nothing is.
        [Fact]
        public void UpdaterDownloadsWhatChangedAndStartsTheGame()
        {
            // A GUID-named root keeps runs from sharing a release or device folder; the finally
            // block deletes it whatever the asserts do.
            string root = Path.Combine(Path.GetTempPath(), "game-update-" + Guid.NewGuid().ToString("N"));
            string release = Path.Combine(root, "release"), device = Path.Combine(root, "device");
            string package = Path.Combine(UnityEngine.EngineHost.AssetsRoot, "StreamingAssets");
            foreach (string file in Directory.GetFiles(package, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(release, Path.GetRelativePath(package, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // patch.txt is added to the release so that rewriting it later gives exactly one file
            // known to change between runs.
            File.WriteAllText(Path.Combine(release, "patch.txt"), "as published");
            Directory.CreateDirectory(device);
            // The trailing slash lets the asserts below append relative paths such as
            // "Resources/patch.txt" by plain concatenation.
            string data = Path.Combine(device, "game-standin-data") + "/";
            UpdateServer.Server server = new UpdateServer.Server(UpdateServer.Program.DefaultPort, release);
            server.Start();
            try
            {
                // After 300 frames the screen is printed, btnOk is clicked on the screen that
                // announces the download, and after 300 more frames the game's screen is printed
                // before quitting.
                string first = Start(device, "frames 300\nscreen\nclick btnOk\nframes 300\nscreen\nquit\n");
                Assert.Contains("txtVersion \"Current Version:1.0.0\"", first);
                Assert.Contains("You need to download approximately", first);
                // The downloaded client must be byte-for-byte the Game.dll this test runs beside,
                // and FileList.txt must record that file's CRC32.
                byte[] game = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
                Assert.Equal(game, File.ReadAllBytes(data + "Resources/Managed/Client.dll.bytes"));
                Assert.Equal("as published", File.ReadAllText(data + "Resources/patch.txt"));
                Assert.Contains("Managed/Client.dll.bytes=" + Util.CRC32String(game), File.ReadAllText(data + "VersionInfo/FileList.txt"));
                Assert.Equal("Version=" + UpdateServer.Release.Of(release, true).Version, File.ReadAllText(data + "VersionInfo/CurrentVersion.txt"));
                Assert.Contains("file:///" + data + "Resources/Managed/Client.dll.bytes", first);
                Assert.Contains("btnLogin [button]", first);

                File.WriteAllText(Path.Combine(release, "patch.txt"), "changed on the server");
                // The version is read after patch.txt changes, and the asserts expect this value
                // in the second run's URLs and in CurrentVersion.txt.
                string version = UpdateServer.Release.Of(release, true).Version;
                string second = Start(device, "frames 300\nscreen\nquit\n");
                Assert.Contains(":" + server.Port + "/" + version + "/patch.txt", second);
                // No path under Managed/ may be fetched, so the unchanged client is kept from the
                // first run.
                Assert.DoesNotContain(":" + server.Port + "/" + version + "/Managed/", second);
                Assert.Equal("changed on the server", File.ReadAllText(data + "Resources/patch.txt"));
                Assert.Equal("Version=" + version, File.ReadAllText(data + "VersionInfo/CurrentVersion.txt"));
                Assert.Contains("btnLogin [button]", second);

                string third = Start(device, "frames 300\nscreen\nquit\n");
                Assert.Contains("Already the latest version", third);
                // No URL under the current version at all shows that the third run downloaded
                // nothing.
                Assert.DoesNotContain(":" + server.Port + "/" + version + "/", third);
                Assert.Contains("btnLogin [button]", third);
            }
            finally
            {
                server.Stop();
                Directory.Delete(root, true);
            }
        }

        /// <summary>Starts the player at the updater on the device (its TMPDIR), its failure reports sent to the
        /// stand-in by the proxy setting; returns what it printed.</summary>
        static string Start(string device, string commands)
        {
            string script = Path.Combine(device, "script.txt");
            File.WriteAllText(script, commands);
            // The working directory is the test's output folder, where Player.dll and Game.dll
            // sit.
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = AppContext.BaseDirectory };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            start.ArgumentList.Add("--updater");
            start.ArgumentList.Add("--script");
            start.ArgumentList.Add(script);
            start.Environment["TMPDIR"] = device;
            start.Environment["http_proxy"] = "http://127.0.0.1:" + UpdateServer.Program.DefaultPort;
            using (Process player = Process.Start(start))
            {
                // stderr is read asynchronously while stdout is read to its end, so neither pipe
                // can fill and block the child; errors.Result is joined only after the exit.
                System.Threading.Tasks.Task<string> errors = player.StandardError.ReadToEndAsync();
                string output = player.StandardOutput.ReadToEnd();
                // The wait is bounded to 120 seconds; a run that does not exit in time fails this
                // assertion.
                Assert.True(player.WaitForExit(120000));
                return output + errors.Result;
            }
        }
    }
}
