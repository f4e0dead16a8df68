// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// WWW: file:// paths and http(s)://127.0.0.1 / localhost, fetched in the background. Other hosts are not reached
// (the request fails as with no route). A missing file:// *.assetbundle is a blank bundle (art is not a file here).
// jar:file://<dataPath>!/assets/X (the Android package's assets) reads X from the streaming assets folder, as the device does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		// This machine is reached directly: a proxy setting (http_proxy) is for the hosts the code names.
		static readonly HttpClient s_Http = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes;
		string m_Error;
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
		AssetBundle m_Bundle;
		Texture2D m_Texture;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			// Local files are read at once, as they are there in a frame; a server answers in the background.
			if (url != null && (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))) Fetch(postData, headers);
			else Task.Run(() => Fetch(postData, headers));
		}

		void Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				string url = m_Url ?? "";
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) ReadFile(url.Substring(7).Split('?')[0]);
				else if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase)) ReadFile(PackagePath(url));
				else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) Http(url, postData, headers);
				else if (url.IndexOf("://", StringComparison.Ordinal) < 0 && File.Exists(url)) ReadFile(url);
				else m_Error = "<url> malformed";
			}
			catch (Exception e) { m_Error = e.Message; }
			finally { m_Done = true; }
		}

		static string PackagePath(string url)
		{
			string p = url.Substring(11).Split('?')[0];
			int bang = p.IndexOf("!/assets/", StringComparison.Ordinal);
			return bang < 0 ? p : p.Substring(0, bang) + "/StreamingAssets/" + p.Substring(bang + 9);
		}

		void ReadFile(string path)
		{
			if (!File.Exists(path)) { string u = Uri.UnescapeDataString(path); if (File.Exists(u)) path = u; }
			if (File.Exists(path)) { m_Bytes = File.ReadAllBytes(path); return; }
			if (path.EndsWith(".assetbundle", StringComparison.OrdinalIgnoreCase)) { m_Bytes = new byte[0]; return; }
			m_Error = "Couldn't open file " + path;
		}

		void Http(string url, byte[] postData, Dictionary<string, string> headers)
		{
			Uri uri = WWWHosts.Map(new Uri(url));
			if (!uri.IsLoopback) { m_Error = "Cannot resolve destination host"; return; }
			HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
			string contentType = null;
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
					else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			if (postData != null)
			{
				req.Content = new ByteArrayContent(postData);
				req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
			}
			using (HttpResponseMessage resp = s_Http.SendAsync(req).GetAwaiter().GetResult())
			{
				Dictionary<string, string> rh = new Dictionary<string, string>();
				rh["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
				foreach (var h in resp.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				foreach (var h in resp.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				m_ResponseHeaders = rh;
				m_Bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			}
		}

		public override bool keepWaiting { get { return !m_Done; } }
		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Only ever 0 or 1 here, unlike Unity, whose progress rises by fractions while the request
		/// runs.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public int size { get { return bytes.Length; } }
		public string text { get { return m_Done ? Assets.DecodeText(m_Bytes) : ""; } }
		/// <summary>
		/// Always a fresh 2x2 texture named after the file here; the downloaded bytes are never
		/// decoded into it as Unity does.
		/// </summary>
		public Texture2D texture { get { if (m_Texture == null) m_Texture = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(m_Url ?? "") }; return m_Texture; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (!m_Done || m_Error != null) return null;
				if (m_Bundle == null)
				{
					string u = m_Url ?? "";
					string path = u.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? u.Substring(7).Split('?')[0] : u.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase) ? PackagePath(u) : new Uri(u).AbsolutePath;
					m_Bundle = new AssetBundle(path, m_Bytes);
				}
				return m_Bundle;
			}
		}
		/// <summary>
		/// Does nothing here; Unity's Dispose aborts a running request and frees it.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			StringBuilder b = new StringBuilder();
			foreach (byte c in e.GetBytes(s))
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '!' || c == '*' || c == '\'' || c == '(' || c == ')') b.Append((char)c);
				else if (c == ' ') b.Append('+');
				else b.Append('%').Append(((int)c).ToString("x2"));
			}
			return b.ToString();
		}
		public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e) { return s == null ? null : System.Web.HttpUtility.UrlDecode(s, e); }
	}
}

namespace UnityEngine.SceneManagement
{

	public struct Scene
	{
		internal string m_Name;
		public string name { get { return m_Name ?? ""; } }
		public string path { get { return name; } }
		public bool isLoaded { get { return true; } }
		public bool IsValid() { return true; }
		public GameObject[] GetRootGameObjects() { return Engine.Roots().ToArray(); }
	}

	public static class SceneManager
	{
		public static int sceneCount { get { return 1; } }
		public static Scene GetActiveScene() { return new Scene { m_Name = Application.loadedLevelName }; }
		public static Scene GetSceneAt(int index) { return GetActiveScene(); }
		// As in Unity, the load completes on the next frame.
		public static void LoadScene(string sceneName) { Application.LoadSceneAsync(sceneName, false); }
	}
}
