// Stand-in for the game's update server and the updater's failure collector (see Server.cs):
// usage UpdateServer [PORT] [FOLDER]; the port defaults to 17790, the one UpdateUrl in
// assets/StreamingAssets/VersionInfo/GameDefine.txt names; FOLDER is the build it publishes beside the built game
// (by default the package's streaming assets, assets/StreamingAssets).
// UpdateServer --list FOLDER writes FOLDER/VersionInfo/FileList.txt and FileSize.txt for the files in FOLDER (a package's lists).
using System;
using System.IO;
using System.Threading;

namespace UpdateServer
{
    public static class Program
    {
        public const int DefaultPort = 17790;

        public static int Main(string[] args)
        {
            if (args.Length > 1 && args[0] == "--list")
            {
                Release package = Release.Of(args[1], false);
                File.WriteAllText(Path.Combine(args[1], "VersionInfo", "FileList.txt"), package.FileList);
                File.WriteAllText(Path.Combine(args[1], "VersionInfo", "FileSize.txt"), package.FileSize);
                return 0;
            }
            Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : DefaultPort, args.Length > 1 ? args[1] : null);
            server.Start();
            Console.WriteLine("update server on 127.0.0.1:" + server.Port);
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
