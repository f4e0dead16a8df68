// Stand-in for the game's server: listener, connections and the frames the client's 졶.점 speaks.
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
    /// Frame, both ways, little-endian: Int32 length of what follows, then the packet masked by the
    /// direction's sequence (Codec.Seal): UInt32 checksum, Int32 message id and the message (tos.Save /
    /// toc.Load layout), or a JSON object {typ, key, val} in place of id and message. The first frame a
    /// client sends is its connect pack, plain JSON, answered plainly by {ok, id, token}.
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
            if (body.Length > 1 && body[0] == '{' && body[1] == '"')
            {
                string text = System.Text.Encoding.UTF8.GetString(body);
                Console.WriteLine("[server] json {0}", text);
                CDict json = CJsonHelper.LoadCDict(text);
                if (json != null && json.Str("typ") == "player" && json.Str("key") == "reset_honor")
                    lock (World)
                        Handlers.ResetHonor(session);
                return;
            }
            int id = BitConverter.ToInt32(body, 0);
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
        /// <summary>
        /// Each direction's sequence, the seed of its masks (the client's receive and send sequences).
        /// </summary>
        uint m_sendSeq, m_recvSeq;
        static int s_loginIds;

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
                // A fresh connect pack gets a login id and token; a resume (it names them) is refused, as the
                // stand-in keeps no session once its link closed, and the client logs in again.
                CDict pack = CJsonHelper.LoadCDict(System.Text.Encoding.UTF8.GetString(ReadFrame()));
                CDict answer = new CDict();
                answer["ok"] = pack != null && !pack.ContainsKey("token");
                answer["id"] = Interlocked.Increment(ref s_loginIds);
                answer["token"] = Guid.NewGuid().ToString("N");
                answer["msg"] = (bool)answer["ok"] ? "" : "session closed";
                byte[] json = System.Text.Encoding.UTF8.GetBytes(CJsonHelper.Save(answer));
                byte[] frame = new byte[4 + json.Length];
                BitConverter.GetBytes(json.Length).CopyTo(frame, 0);
                json.CopyTo(frame, 4);
                lock (m_writeLock)
                    m_stream.Write(frame, 0, frame.Length);
                byte[] body;
                while ((bool)answer["ok"] && (body = Codec.Open(ReadFrame(), ++m_recvSeq)) != null)
                    m_server.Handle(this, body);
            }
            catch (Exception)
            {
            }
            Close();
            m_server.Remove(this);
        }

        byte[] ReadFrame()
        {
            byte[] head = new byte[4];
            ReadFull(head, 4);
            int len = BitConverter.ToInt32(head, 0);
            if (len < 0 || len > 1 << 24)
                throw new IOException("bad frame length " + len);
            byte[] packet = new byte[len];
            ReadFull(packet, len);
            return packet;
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
            Write(Codec.Packet(msg));
        }

        void Write(byte[] packet)
        {
            try
            {
                lock (m_writeLock)
                {
                    byte[] frame = Codec.Seal(packet, ++m_sendSeq);
                    m_stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>
        /// A JSON message {typ, key, val}, as the Toc_typ_key(CDict) handlers take.
        /// </summary>
        public void SendJson(string typ, string key, object val)
        {
            CDict pack = new CDict();
            pack["typ"] = typ;
            pack["key"] = key;
            pack["val"] = val;
            pack["sid"] = ReplySid;
            Write(System.Text.Encoding.UTF8.GetBytes(CJsonHelper.Save(pack)));
        }

        public void Close()
        {
            m_client.Close();
        }
    }
}
