// Stand-in for the Unity engine (UnityEngine): the device's name lookup for WWW. assets/hosts.txt maps a host the
// code names to an address on this machine ("quiz-api.example 127.0.0.1:17780", one a line), as a hosts file would;
// the code's URLs stay as written.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	internal static class WWWHosts
	{
		static Dictionary<string, string> s_Hosts;

		public static Uri Map(Uri uri)
		{
			if (s_Hosts == null)
			{
				Dictionary<string, string> hosts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				string file = Path.Combine(EngineHost.AssetsRoot, "hosts.txt");
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
						if (parts.Length == 2 && !parts[0].StartsWith("#")) hosts[parts[0]] = parts[1];
					}
				s_Hosts = hosts;
			}
			string address;
			return s_Hosts.TryGetValue(uri.Host, out address) ? new Uri(uri.Scheme + "://" + address + uri.PathAndQuery) : uri;
		}
	}
}
