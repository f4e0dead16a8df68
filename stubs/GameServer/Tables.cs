// Stand-in for the game's server: reads the client's config tables from assets/Config (decrypted
// with the game's AesSecret; tab-separated, a header row and a type row) for the prices it charges.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public static class Tables
    {
        static readonly Dictionary<string, List<Dictionary<string, string>>> s_tables = new Dictionary<string, List<Dictionary<string, string>>>();

        /// <summary>
        /// The assets folder: GAMESERVER_ASSETS, else the first "assets" above the working folder
        /// or the program.
        /// </summary>
        public static string AssetsDir
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAMESERVER_ASSETS");
                if (!string.IsNullOrEmpty(env))
                    return env;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "assets", "Config")))
                            return Path.Combine(d.FullName, "assets");
                return "assets";
            }
        }

        public static List<Dictionary<string, string>> Rows(string table)
        {
            List<Dictionary<string, string>> rows;
            lock (s_tables)
            {
                if (s_tables.TryGetValue(table, out rows))
                    return rows;
                rows = new List<Dictionary<string, string>>();
                string path = Path.Combine(AssetsDir, "Config", table + ".txt");
                if (File.Exists(path))
                {
                    string[] lines = AesSecret.DecryptString(File.ReadAllText(path)).Replace("\r", "").Split('\n');
                    string[] head = lines[0].Split('\t');
                    int start = lines.Length > 1 && (lines[1].StartsWith("//") || lines[1].StartsWith("\t")) ? 2 : 1;
                    for (int i = start; i < lines.Length; i++)
                    {
                        if (lines[i].Length == 0)
                            continue;
                        string[] cells = lines[i].Split('\t');
                        Dictionary<string, string> row = new Dictionary<string, string>();
                        for (int c = 0; c < head.Length; c++)
                            row[head[c]] = c < cells.Length ? cells[c] : "";
                        rows.Add(row);
                    }
                }
                else
                    Console.Error.WriteLine("[server] no table " + path);
                s_tables[table] = rows;
            }
            return rows;
        }

        public static Dictionary<string, string> Row(string table, string key, string value)
        {
            foreach (Dictionary<string, string> row in Rows(table))
                if (row.TryGetValue(key, out string v) && v == value)
                    return row;
            return null;
        }
    }
}
