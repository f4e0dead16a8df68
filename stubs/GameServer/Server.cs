// Stand-in for the game's server: listener, connections and the frame NetClient speaks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Frame, both ways, little-endian: Int32 length of what follows, Int32 message id, then the
    /// message (tos.Save / toc.Load layout). Id 0 carries a JSON object {typ, key, val}.
    /// </summary>
    public partial class Server
    {
        readonly TcpListener m_listener;
        readonly Dictionary<int, Type> m_requests = new Dictionary<int, Type>();
        readonly Dictionary<Type, MethodInfo> m_handlers = new Dictionary<Type, MethodInfo>();
        readonly Dictionary<string, Type> m_replies = new Dictionary<string, Type>();
        readonly List<Session> m_sessions = new List<Session>();
        Thread m_acceptThread;
        volatile bool m_running;

        public readonly World World = new World();

        public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

        /// <summary>
        /// Port 0 takes a free port (see Port).
        /// </summary>
        public Server(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            foreach (Type t in typeof(Server).Assembly.GetTypes())
            {
                if (t.IsSubclassOf(typeof(tos_base)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    m_requests[((tos_base)Activator.CreateInstance(t)).Id] = t;
                if (t.IsSubclassOf(typeof(toc_base)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    m_replies[t.Name] = t;
            }
            foreach (MethodInfo m in typeof(Handlers).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name == "On" && ps.Length == 2 && ps[1].ParameterType.IsSubclassOf(typeof(tos_base)))
                    m_handlers[ps[1].ParameterType] = m;
            }
        }

        public void Start()
        {
            m_listener.Start();
            Battle.Start();
            m_running = true;
            m_acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "accept" };
            m_acceptThread.Start();
            Console.WriteLine("[server] listening on 127.0.0.1:{0}", Port);
            QuizWeb.Start();
        }

        public void Stop()
        {
            m_running = false;
            m_listener.Stop();
            Battle.Stop();
            QuizWeb.Stop();
            lock (m_sessions)
            {
                foreach (Session s in m_sessions)
                    s.Close();
                m_sessions.Clear();
            }
        }

        void AcceptLoop()
        {
            while (m_running)
            {
                TcpClient client;
                try
                {
                    client = m_listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                Session session = new Session(this, client);
                lock (m_sessions)
                    m_sessions.Add(session);
                new Thread(session.ReadLoop) { IsBackground = true, Name = "session" }.Start();
            }
        }

        internal void Remove(Session session)
        {
            lock (m_sessions)
                m_sessions.Remove(session);
            lock (World)
                World.Leave(session);
        }

        /// <summary>
        /// Sessions of other logged-in players, e.g. to notify a friend.
        /// </summary>
        public Session Find(long playerId)
        {
            lock (m_sessions)
            {
                foreach (Session s in m_sessions)
                    if (s.Player != null && s.Player.id == playerId)
                        return s;
            }
            return null;
        }

        internal void Handle(Session session, byte[] body)
        {
            int id = BitConverter.ToInt32(body, 0);
            if (id == 0)
            {
                string text = System.Text.Encoding.UTF8.GetString(body, 4, body.Length - 4);
                Console.WriteLine("[server] json {0}", text);
                CDict json = CJsonHelper.LoadCDict(text);
                if (json != null && json.Str("typ") == "player" && json.Str("key") == "reset_honor")
                    lock (World)
                        Handlers.ResetHonor(session);
                return;
            }
            Type type;
            if (!m_requests.TryGetValue(id, out type))
            {
                Console.Error.WriteLine("[server] unknown request id {0}", id);
                return;
            }
            tos_base req;
            try
            {
                req = (tos_base)Codec.Read(new BinaryReader(new MemoryStream(body, 4, body.Length - 4)), type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[server] bad {0}: {1}", type.Name, e.Message);
                return;
            }
            MethodInfo handler;
            session.ReplySid = req.sid;
            if (!m_handlers.TryGetValue(type, out handler))
            {
                DefaultReply(session, req);
                session.ReplySid = 0;
                return;
            }
            Console.WriteLine("[server] {0}", type.Name);
            try
            {
                lock (World)
                    handler.Invoke(null, new object[] { session, req });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("[server] {0} failed: {1}", type.Name, e.InnerException);
            }
            session.ReplySid = 0;
        }
    }

    partial class Server
    {
        /// <summary>
        /// A request with no handler of its own gets the reply of the same name, if there is one,
        /// with the request's fields copied into the same-named reply fields (most replies repeat
        /// what was asked) and everything else empty.
        /// </summary>
        void DefaultReply(Session session, tos_base req)
        {
            Type replyType;
            if (!m_replies.TryGetValue("toc" + req.GetType().Name.Substring(3), out replyType))
            {
                Console.WriteLine("[server] {0}: no reply", req.GetType().Name);
                return;
            }
            toc_base reply = (toc_base)Activator.CreateInstance(replyType);
            foreach (FieldInfo f in Codec.WireFields(replyType))
            {
                FieldInfo src = req.GetType().GetField(f.Name);
                if (src != null && f.Name != "sid" && f.FieldType.IsAssignableFrom(src.FieldType))
                    f.SetValue(reply, src.GetValue(req));
            }
            Console.WriteLine("[server] {0}: default reply", req.GetType().Name);
            session.Send(reply);
        }
    }

    public class Session
    {
        readonly Server m_server;
        readonly TcpClient m_client;
        readonly NetworkStream m_stream;
        readonly object m_writeLock = new object();

        public Player Player;
        public string Account;
        /// <summary>
        /// The sid of the request being handled; replies carry it, pushes carry 0.
        /// </summary>
        public uint ReplySid;

        public Server Server { get { return m_server; } }
        public World World { get { return m_server.World; } }

        internal Session(Server server, TcpClient client)
        {
            m_server = server;
            m_client = client;
            m_stream = client.GetStream();
        }

        internal void ReadLoop()
        {
            try
            {
                byte[] head = new byte[4];
                while (true)
                {
                    ReadFull(head, 4);
                    int len = BitConverter.ToInt32(head, 0);
                    if (len < 4 || len > 1 << 24)
                        break;
                    byte[] body = new byte[len];
                    ReadFull(body, len);
                    m_server.Handle(this, body);
                }
            }
            catch (Exception)
            {
            }
            Close();
            m_server.Remove(this);
        }

        void ReadFull(byte[] buf, int count)
        {
            int got = 0;
            while (got < count)
            {
                int n = m_stream.Read(buf, got, count - got);
                if (n <= 0)
                    throw new EndOfStreamException();
                got += n;
            }
        }

        public void Send(toc_base msg)
        {
            msg.sid = ReplySid;
            byte[] body = Codec.Encode(msg);
            byte[] frame = new byte[8 + body.Length];
            BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
            BitConverter.GetBytes(msg.Id).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            try
            {
                lock (m_writeLock)
                    m_stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>
        /// A JSON message (frame id 0) {typ, key, val}, as the Toc_typ_key(CDict) handlers take.
        /// </summary>
        public void SendJson(string typ, string key, object val)
        {
            CDict pack = new CDict();
            pack["typ"] = typ;
            pack["key"] = key;
            pack["val"] = val;
            pack["sid"] = ReplySid;
            byte[] json = System.Text.Encoding.UTF8.GetBytes(CJsonHelper.Save(pack));
            byte[] frame = new byte[8 + json.Length];
            BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
            json.CopyTo(frame, 8);
            try
            {
                lock (m_writeLock)
                    m_stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                Close();
            }
        }

        public void Close()
        {
            m_client.Close();
        }
    }
}
