// Stand-in for the game's update server (see Server.cs): what it publishes, computed from the files it serves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UpdateServer
{
    public sealed class Release
    {
        /// <summary>Each served file by its path under the version folder, '/' between folders.</summary>
        public readonly SortedDictionary<string, string> Files = new SortedDictionary<string, string>(StringComparer.Ordinal);
        public string Version = "";
        public string BigVersion = "";
        public string FileList = "";
        public string FileSize = "";

        /// <summary>The files under folder (but a package's own lists) and, with the game, the built Game.dll as
        /// Managed/Client.dll.bytes and, since the updater is in the same assembly, as Managed/UpdateWorker.dll.bytes.
        /// FileList and FileSize hold each file's CRC (the one the updater checks) and length.</summary>
        public static Release Of(string folder, bool withGame)
        {
            Release r = new Release();
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    string key = Path.GetRelativePath(folder, file).Replace('\\', '/');
                    if (key != "VersionInfo/FileList.txt" && key != "VersionInfo/FileSize.txt")
                        r.Files[key] = file;
                }
            }
            if (withGame)
            {
                string game = Path.Combine(AppContext.BaseDirectory, "Game.dll");
                r.Files["Managed/Client.dll.bytes"] = game;
                r.Files["Managed/UpdateWorker.dll.bytes"] = game;
            }
            StringBuilder list = new StringBuilder(), size = new StringBuilder();
            foreach (KeyValuePair<string, string> file in r.Files)
            {
                byte[] bytes = File.ReadAllBytes(file.Value);
                list.Append(file.Key).Append('=').Append(Util.CRC32String(bytes)).Append('\n');
                size.Append(file.Key).Append('=').Append(bytes.Length).Append('\n');
            }
            r.FileList = list.ToString();
            r.FileSize = size.ToString();
            // The build's versions (those its VersionInfo/GameDefine.txt names) and, so that the version changes
            // whenever a served file does, the CRC of the file list.
            string define = Path.Combine(folder ?? "", "VersionInfo", "GameDefine.txt");
            foreach (string line in File.Exists(define) ? File.ReadAllLines(define) : new string[0])
            {
                if (line.StartsWith("Version="))
                    r.Version = line.Substring(8) + ".";
                else if (line.StartsWith("BigVersion="))
                    r.BigVersion = line.Substring(11);
            }
            r.Version += Util.CRC32String(Encoding.UTF8.GetBytes(r.FileList));
            return r;
        }
    }
}
