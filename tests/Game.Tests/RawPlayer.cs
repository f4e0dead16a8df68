extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;
using Srv = server::GameServer;

namespace Game.Tests
{
    /// <summary>
    /// A second player on the test's game-server stand-in, as a bare connection speaking the client's frames
    /// (its connect pack, then masked packets: stubs/GameServer/Codec.cs): it logs in to an account's first
    /// role, sends requests by message name with field values, and keeps every message it receives.
    /// </summary>
    public sealed class RawPlayer : IDisposable
    {
        static readonly Assembly s_messages = typeof(Srv.Codec).Assembly;
        static Dictionary<int, Type> s_replies;
        readonly TcpClient m_client;
        readonly NetworkStream m_stream;
        readonly List<object> m_received = new List<object>();
        readonly Thread m_reader;
        uint m_sendSeq;

        public RawPlayer(Session session, string account)
        {
            lock (s_messages)
            {
                if (s_replies == null)
                {
                    s_replies = new Dictionary<int, Type>();
                    foreach (Type t in s_messages.GetTypes())
                        if (t.IsSubclassOf(typeof(server::toc_base)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                            s_replies[((server::toc_base)Activator.CreateInstance(t)).Id] = t;
                }
            }
            m_client = new TcpClient("127.0.0.1", session.Server.Port);
            m_stream = m_client.GetStream();
            Connect(m_stream);
            m_reader = new Thread(ReadLoop) { IsBackground = true };
            m_reader.Start();
            Send("tos_login_verify", "account", account);
            Assert.NotNull(WaitFor("toc_login_verify"));
            long id;
            lock (session.Server.World)
                id = session.Server.World.Roles(account)[0].id;
            Send("tos_login_select", "id", id);
            Assert.NotNull(WaitFor("toc_login_select"));
        }

        /// <summary>Sends the tos_ message of this name with the given field, value pairs.</summary>
        public void Send(string name, params object[] fieldValues)
        {
            Type type = s_messages.GetType(name, true);
            object msg = Activator.CreateInstance(type);
            for (int i = 0; i < fieldValues.Length; i += 2)
                type.GetField((string)fieldValues[i]).SetValue(msg, fieldValues[i + 1]);
            MemoryStream body = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(body);
            bw.Write(((server::tos_base)msg).Id);
            Srv.Codec.Write(bw, type, msg);
            bw.Flush();
            lock (m_stream)
            {
                byte[] frame = Srv.Codec.Seal(body.ToArray(), ++m_sendSeq);
                m_stream.Write(frame, 0, frame.Length);
            }
        }

        /// <summary>Sends the connect pack and reads its answer, as the client's 점 connects.</summary>
        public static void Connect(NetworkStream stream)
        {
            stream.Write(BitConverter.GetBytes(2), 0, 4);
            stream.Write(System.Text.Encoding.UTF8.GetBytes("{}"), 0, 2);
            BinaryReader br = new BinaryReader(stream);
            Assert.Contains("\"ok\":true", System.Text.Encoding.UTF8.GetString(br.ReadBytes(br.ReadInt32())));
        }

        /// <summary>The first received message of this name (and whose field has the value, if given), waiting up to 5 s; null if none came.</summary>
        public object WaitFor(string name, string field = null, object value = null)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (m_received)
                {
                    object found = m_received.Find(m => m.GetType().Name == name && (field == null || Equals(Field(m, field), value)));
                    if (found != null)
                        return found;
                }
                Thread.Sleep(50);
            }
            return null;
        }

        public int Count(string name)
        {
            lock (m_received)
                return m_received.FindAll(m => m.GetType().Name == name).Count;
        }

        public static object Field(object msg, string field)
        {
            return msg.GetType().GetField(field).GetValue(msg);
        }

        void ReadLoop()
        {
            try
            {
                BinaryReader br = new BinaryReader(m_stream);
                for (uint seq = 1; ; seq++)
                {
                    byte[] body = Srv.Codec.Open(br.ReadBytes(br.ReadInt32()), seq);
                    int id = BitConverter.ToInt32(body, 0);
                    Type type;
                    if (body[0] == '{' && body[1] == '"' || !s_replies.TryGetValue(id, out type))
                        continue;
                    object msg = Srv.Codec.Read(new BinaryReader(new MemoryStream(body, 4, body.Length - 4)), type);
                    lock (m_received)
                        m_received.Add(msg);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            m_client.Close();
        }
    }
}
