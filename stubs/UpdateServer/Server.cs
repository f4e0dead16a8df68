// Stand-in for the game's update server (the address UpdateUrl in the package's VersionInfo/GameDefine.txt names) and
// for the failure collector the updater (gz_x6_ctk.UpdateWorker) posts to, reached through the http_proxy setting:
// a plain HTTP/1.1 server on 127.0.0.1. It answers
//   GET Version.txt                           Version: the build's, and the CRC of the file list (so it changes with any
//                                             file); BigVersion: the build's
//   GET VersionCheckDic.txt                   the version it serves, pinned to itself
//   GET <Version>/VersionInfo/FileList.txt    each file's CRC, computed from the files it serves
//   GET <Version>/VersionInfo/FileSize.txt    each file's length
//   GET <Version>/<file>                      the file
//   POST (any path)                           a failure report: logged and answered
// Everything is computed from the files at each request, so a file changed on the server is served at once.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public sealed class Server
    {
        readonly TcpListener m_listener;
        readonly string m_folder;

        public Server(int port, string folder)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_folder = folder ?? Path.Combine(UnityEngine.EngineHost.AssetsRoot, "StreamingAssets");
        }

        public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

        public void Start()
        {
            m_listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop() { m_listener.Stop(); }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = m_listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string[] request = ReadLine(stream).Split(' ');
                    int length = 0;
                    string line;
                    while ((line = ReadLine(stream)).Length > 0)
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(line.Substring(15).Trim());
                    }
                    byte[] body = new byte[length];
                    for (int read = 0; read < length; )
                        read += stream.Read(body, read, length - read);
                    // Through a proxy the request names the whole URL; the path is what counts.
                    string target = request[1];
                    string path = Uri.UnescapeDataString((target.StartsWith("/") ? target : new Uri(target).AbsolutePath).Split('?')[0]).TrimStart('/');
                    byte[] answer = request[0] == "POST" ? Report(target, body) : Get(path);
                    string head = answer != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found";
                    answer = answer ?? new byte[0];
                    byte[] header = Encoding.ASCII.GetBytes(head + "\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(header, 0, header.Length);
                    stream.Write(answer, 0, answer.Length);
                }
                catch (IOException) { }
            }
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                    sb.Append((char)b);
            }
            return sb.ToString();
        }

        byte[] Report(string target, byte[] body)
        {
            Console.WriteLine("report: " + target + " " + Encoding.UTF8.GetString(body));
            return Encoding.UTF8.GetBytes("ok");
        }

        byte[] Get(string path)
        {
            Release release = Release.Of(m_folder, true);
            string prefix = release.Version + "/";
            string text = null;
            if (path == "Version.txt")
                text = "Version=" + release.Version + "\nBigVersion=" + release.BigVersion + "\n";
            else if (path == "VersionCheckDic.txt")
                text = release.Version + "=" + release.Version + "\n";
            else if (path == prefix + "VersionInfo/FileList.txt")
                text = release.FileList;
            else if (path == prefix + "VersionInfo/FileSize.txt")
                text = release.FileSize;
            else if (path.StartsWith(prefix) && release.Files.ContainsKey(path.Substring(prefix.Length)))
            {
                Console.WriteLine("serves " + path);
                return File.ReadAllBytes(release.Files[path.Substring(prefix.Length)]);
            }
            return text != null ? Encoding.UTF8.GetBytes(text) : null;
        }
    }
}
