// Stand-in for the game's server (see Server.cs): usage GameServer [PORT]; the port defaults to
// GAMESERVER_PORT or 17777, the one assets/serverlist/serverlistInner.txt names.
// GameServer --check writes every reply once and reports those whose Load reads another layout.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public const int DefaultPort = 17777;

        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "--check")
            {
                foreach (Type t in typeof(Program).Assembly.GetTypes())
                    if (t.IsSubclassOf(typeof(toc_base)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                        Codec.Encode((toc_base)Activator.CreateInstance(t));
                return 0;
            }
            int port = DefaultPort;
            string env = Environment.GetEnvironmentVariable("GAMESERVER_PORT");
            if (args.Length > 0)
                port = int.Parse(args[0]);
            else if (!string.IsNullOrEmpty(env))
                port = int.Parse(env);
            Server server = new Server(port);
            server.Start();
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
