using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// TCP connection to the game server. Frame (both ways, little-endian):
/// Int32 length of what follows, Int32 message id, then the message body (tos.Save / toc.Load);
/// id 0 carries a JSON object {typ, key, val} instead.
/// A background thread reads whole frames; Update decodes them on the main thread into the toc
/// class the factories build for the id and calls every handler of that class: the
/// Toc_typ_key methods (static ones found once, instance ones of registered objects) and the
/// [MessageHandler(id)] methods; a JSON message goes to the Toc_typ_key(CDict) methods.
/// </summary>
public static class NetClient
{
    public enum ConnectErrorType
    {
        None,
        CreatSocket,
        ConnectServer,
        SendFailed,
        RecvFailed,
        RemoteClosed,
        userInvalid,
        negoKeyTimeout,
        negoKeyFailed,
        negoKeyMismatch,
    }

    class Handler
    {
        public MethodInfo method;
        public object target;
    }

    public static bool ShowSendLog;
    public static bool ShowRecvLog;
    public static string ServerHost;
    public static int ServerPort;
    public static int ConnectTimeoutMs = 3000;
    /// <summary>
    /// Round trip in ms of the last reply whose sid matched a request; the battle ones count only
    /// fight replies, and netWorkDelayActorHandle is the time its handlers took.
    /// </summary>
    public static int curNetWorkDelay;
    public static int netWorkDelay;
    public static int netWorkDelayBattle;
    public static int netWorkDelayActorHandle;

    static TcpClient m_client;
    static NetworkStream m_stream;
    static Thread m_readThread;
    static readonly Queue<byte[]> m_recvQueue = new Queue<byte[]>();
    static volatile bool m_connected;
    static bool m_verified;
    static bool m_allowSendLogServer;
    static uint m_sid;
    static ConnectErrorType m_lostError;
    static tos_login_verify m_lastVerify;
    static bool m_autoReconnect = true;
    /// <summary>
    /// Each request's name (without tos_) and send time by sid: a reply counts for it when it bears the same name, as the
    /// battle link's answers carry that link's own sids.
    /// </summary>
    static readonly Dictionary<uint, KeyValuePair<string, float>> m_sendTimes = new Dictionary<uint, KeyValuePair<string, float>>();

    static Dictionary<int, MethodInfo> m_creators;
    static Dictionary<Type, List<Handler>> m_handlers;
    static Dictionary<int, List<Handler>> m_idHandlers;
    static Dictionary<string, List<Handler>> m_jsonHandlers;

    /// <summary>
    /// Finds the toc factories and the static handlers once.
    /// </summary>
    public static void Setup()
    {
        if (m_creators != null)
            return;
        m_creators = new Dictionary<int, MethodInfo>();
        m_handlers = new Dictionary<Type, List<Handler>>();
        m_idHandlers = new Dictionary<int, List<Handler>>();
        m_jsonHandlers = new Dictionary<string, List<Handler>>();
        foreach (Type type in typeof(NetClient).Assembly.GetTypes())
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (method.Name.StartsWith("Create") && method.GetParameters().Length == 0 && method.ReturnType == typeof(toc_base) && !method.ContainsGenericParameters)
                {
                    toc_base sample = Make(method, null);
                    if (sample != null && !m_creators.ContainsKey(sample.Id))
                        m_creators[sample.Id] = method;
                }
            }
            AddHandlers(type, null);
        }
        // a reply that no factory builds (or that shares its id with another type) is decoded as
        // the type its handlers take
        foreach (Type tocType in m_handlers.Keys)
        {
            if (tocType.IsAbstract || tocType.GetConstructor(Type.EmptyTypes) == null)
                continue;
            toc_base sample = Make(null, tocType);
            MethodInfo creator;
            if (sample != null && (!m_creators.TryGetValue(sample.Id, out creator) || (creator != null && Make(creator, null)?.GetType() != tocType)))
                m_creators[sample.Id] = null;
        }
    }

    /// <summary>
    /// A reply object from a factory or a type; null when building it fails.
    /// </summary>
    static toc_base Make(MethodInfo factory, Type type)
    {
        try
        {
            return (factory != null ? factory.Invoke(null, null) : Activator.CreateInstance(type)) as toc_base;
        }
        catch (Exception e)
        {
            Debug.LogWarning("NetClient: cannot build " + (factory != null ? factory.Name : type.Name) + ": " + e.Message);
            return null;
        }
    }

    static void AddHandlers(Type type, object target)
    {
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | (target == null ? BindingFlags.Static : BindingFlags.Instance);
        for (Type t = type; t != null && t != typeof(object); t = target == null ? null : t.BaseType)
        {
            foreach (MethodInfo method in t.GetMethods(flags))
            {
                ParameterInfo[] ps = method.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType == typeof(CDict) && method.Name.StartsWith("Toc_"))
                    Add(m_jsonHandlers, method.Name.ToLower(), method, target);
                if (ps.Length != 1 || !typeof(toc_base).IsAssignableFrom(ps[0].ParameterType) || method.ContainsGenericParameters)
                    continue;
                // a Toc_ method gets its reply by type whatever its attribute says; the id of
                // [MessageHandler] counts for methods named otherwise
                if (method.Name.StartsWith("Toc_"))
                    Add(m_handlers, ps[0].ParameterType, method, target);
                else
                    foreach (MessageHandlerAttribute attr in method.GetCustomAttributes(typeof(MessageHandlerAttribute), false))
                        Add(m_idHandlers, attr.Id, method, target);
            }
        }
    }

    static void Add<K>(Dictionary<K, List<Handler>> dict, K key, MethodInfo method, object target)
    {
        List<Handler> list;
        if (!dict.TryGetValue(key, out list))
            dict[key] = list = new List<Handler>();
        foreach (Handler h in list)
            if (h.method == method && h.target == target)
                return;
        list.Add(new Handler { method = method, target = target });
    }

    /// <summary>
    /// Makes the instance Toc_ handlers of target receive replies until UnregisterHandlers.
    /// </summary>
    public static void RegisterHandlers(object target)
    {
        Setup();
        AddHandlers(target.GetType(), target);
    }

    public static void UnregisterHandlers(object target)
    {
        if (m_handlers == null)
            return;
        foreach (List<Handler> list in m_handlers.Values)
            list.RemoveAll(h => h.target == target);
        foreach (List<Handler> list in m_idHandlers.Values)
            list.RemoveAll(h => h.target == target);
        foreach (List<Handler> list in m_jsonHandlers.Values)
            list.RemoveAll(h => h.target == target);
    }

    /// <summary>
    /// 0 connected, 2 timed out or refused, 3 no host.
    /// </summary>
    public static int ConnectTo(string host, int port)
    {
        Setup();
        Close();
        ServerHost = host;
        ServerPort = port;
        m_lostError = ConnectErrorType.None;
        if (string.IsNullOrEmpty(host))
            return 3;
        TcpClient client;
        try
        {
            client = new TcpClient();
            client.NoDelay = true;
        }
        catch (Exception e)
        {
            Debug.LogError("NetClient socket: " + e.Message);
            m_lostError = ConnectErrorType.CreatSocket;
            return 2;
        }
        try
        {
            if (!client.ConnectAsync(host, port).Wait(ConnectTimeoutMs))
                throw new TimeoutException();
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("NetClient connect {0}:{1}: {2}", host, port, e.Message));
            client.Close();
            m_lostError = ConnectErrorType.ConnectServer;
            return 2;
        }
        m_client = client;
        m_stream = client.GetStream();
        m_connected = true;
        m_readThread = new Thread(ReadLoop) { IsBackground = true, Name = "NetClient" };
        m_readThread.Start(m_stream);
        return 0;
    }

    static void ReadLoop(object state)
    {
        NetworkStream stream = (NetworkStream)state;
        try
        {
            byte[] head = new byte[4];
            while (true)
            {
                ReadFull(stream, head, 4);
                int len = BitConverter.ToInt32(head, 0);
                if (len < 4)
                    throw new IOException("bad frame length " + len);
                byte[] body = new byte[len];
                ReadFull(stream, body, len);
                lock (m_recvQueue)
                    m_recvQueue.Enqueue(body);
            }
        }
        catch (Exception e)
        {
            if (stream == m_stream)
            {
                if (m_connected)
                    Debug.LogWarning("NetClient closed: " + e.Message);
                m_lostError = e is EndOfStreamException ? ConnectErrorType.RemoteClosed : ConnectErrorType.RecvFailed;
                m_connected = false;
            }
        }
    }

    static void ReadFull(NetworkStream stream, byte[] buf, int count)
    {
        int got = 0;
        while (got < count)
        {
            int n = stream.Read(buf, got, count - got);
            if (n <= 0)
                throw new EndOfStreamException();
            got += n;
        }
    }

    /// <summary>
    /// Called every frame: decodes and dispatches what the read thread received.
    /// </summary>
    public static void Update()
    {
        while (true)
        {
            byte[] body;
            lock (m_recvQueue)
            {
                if (m_recvQueue.Count == 0)
                    return;
                body = m_recvQueue.Dequeue();
            }
            Dispatch(body);
        }
    }

    static void Dispatch(byte[] body)
    {
        if (BitConverter.ToInt32(body, 0) == 0)
        {
            // a JSON message {typ, key, val} goes to the Toc_typ_key(CDict) handlers
            CDict pack = CJsonHelper.Load(System.Text.Encoding.UTF8.GetString(body, 4, body.Length - 4)) as CDict;
            if (pack == null)
                return;
            if (ShowRecvLog)
                Debug.Log("Recv[" + pack.Str("typ", "") + "_" + pack.Str("key", "") + "] len:" + body.Length);
            Call(m_jsonHandlers, ("toc_" + pack.Str("typ", "") + "_" + pack.Str("key", "")).ToLower(), pack);
            return;
        }
        toc_base proto = Decode(body, 0, body.Length);
        if (proto == null)
            return;
        if (ShowRecvLog)
            Debug.Log("Recv[" + proto.Name + "] len:" + body.Length);
        // the editor's message flow window (DebugMgr, BackQuote) lists each message
        if (Application.isEditor)
            MsgFlowPanel.instance.AppendMsg(proto);
        KeyValuePair<string, float> sent;
        if (proto.sid != 0 && m_sendTimes.TryGetValue(proto.sid, out sent) && proto.Name.EndsWith(sent.Key))
        {
            m_sendTimes.Remove(proto.sid);
            curNetWorkDelay = netWorkDelay = (int)((Time.realtimeSinceStartup - sent.Value) * 1000);
            if (proto is toc_fight_base)
                netWorkDelayBattle = netWorkDelay;
        }
        if (proto is toc_login_verify)
        {
            m_verified = true;
            m_autoReconnect = true;
        }
        float start = Time.realtimeSinceStartup;
        // the battle recorder keeps each message as a whole frame (4-byte head, then id and message), as GetProto reads it
        BattleRecordWriter writer = BattleRecordManager.singleton.isRecording ? BattleRecordManager.singleton.recordWriter : null;
        byte[] frame = writer != null ? new byte[4 + body.Length] : null;
        if (frame != null)
            body.CopyTo(frame, 4);
        if (writer != null && writer.isSkipProto)
            writer.DealSkipProto(frame, frame.Length, proto.Name, proto);
        else
        {
            if (writer != null)
                writer.AddProto(frame, frame.Length, proto);
            DealProto(proto.Name, proto);
        }
        if (proto is toc_fight_base)
            netWorkDelayActorHandle = (int)((Time.realtimeSinceStartup - start) * 1000);
    }

    /// <summary>
    /// Builds and loads the reply held in body[offset..offset+count): Int32 id, then the message.
    /// </summary>
    static toc_base Decode(byte[] body, int offset, int count)
    {
        Setup();
        int id = BitConverter.ToInt32(body, offset);
        MethodInfo creator;
        if (!m_creators.TryGetValue(id, out creator))
        {
            Debug.LogWarning("NetClient: no reply type for id " + id);
            return null;
        }
        toc_base proto = creator != null ? Make(creator, null) : CreateByHandler(id);
        if (proto == null)
            return null;
        using (BinaryReader br = new BinaryReader(new MemoryStream(body, offset + 4, count - 4)))
        {
            try
            {
                proto.Load(br);
            }
            catch (Exception e)
            {
                Debug.LogError("NetClient: bad " + proto.Name + ": " + e.Message);
                return null;
            }
        }
        return proto;
    }

    /// <summary>
    /// Decodes a whole frame as recorded (4-byte head, then id and message), as in replays.
    /// </summary>
    public static void GetProto(byte[] protoBuf, int protoBufLen, out string name, out object proto)
    {
        toc_base toc = protoBufLen >= 8 ? Decode(protoBuf, 4, protoBufLen - 4) : null;
        name = toc != null ? toc.Name : null;
        proto = toc;
    }

    /// <summary>
    /// Hands a reply to its handlers as if it had just arrived.
    /// </summary>
    public static void DealProto(string name, object proto)
    {
        Setup();
        toc_base toc = proto as toc_base;
        if (toc == null)
            return;
        Call(m_handlers, toc.GetType(), toc);
        Call(m_idHandlers, toc.Id, toc);
    }

    static toc_base CreateByHandler(int id)
    {
        foreach (Type type in m_handlers.Keys)
        {
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                continue;
            toc_base proto = Make(null, type);
            if (proto != null && proto.Id == id)
                return proto;
        }
        return null;
    }

    static void Call<K>(Dictionary<K, List<Handler>> dict, K key, object proto)
    {
        List<Handler> list;
        if (!dict.TryGetValue(key, out list))
            return;
        foreach (Handler h in list.ToArray())
        {
            if (h.target is UnityEngine.Object && (UnityEngine.Object)h.target == null)
                continue;
            if (!h.method.GetParameters()[0].ParameterType.IsInstanceOfType(proto))
                continue;
            try
            {
                h.method.Invoke(h.target, new object[] { proto });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public static void Send(tos_base proto)
    {
        if (proto == null)
            return;
        if (proto is tos_login_verify)
        {
            m_lastVerify = (tos_login_verify)proto;
            m_verified = false;
        }
        if (!m_connected)
        {
            Debug.LogWarning("NetClient: not connected, dropped " + proto.Name);
            return;
        }
        proto.sid = ++m_sid;
        m_sendTimes[proto.sid] = new KeyValuePair<string, float>(proto.Name.Substring(3), Time.realtimeSinceStartup);
        if (m_sendTimes.Count > 1000)
            m_sendTimes.Clear();
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);
        bw.Write(0);
        bw.Write(proto.Id);
        proto.Save(bw);
        bw.Flush();
        if (ShowSendLog)
            Debug.Log("Send[" + proto.Name + "] len:" + ms.Length);
        if (Application.isEditor)
            MsgFlowPanel.instance.AppendMsg(proto);
        Write(ms.ToArray());
    }

    /// <summary>
    /// Sends a JSON message {typ, key, val} with message id 0.
    /// </summary>
    public static void SendData(CDict pack)
    {
        if (!m_connected)
            return;
        pack["sid"] = ++m_sid;
        byte[] json = System.Text.Encoding.UTF8.GetBytes(CJsonHelper.Save(pack));
        byte[] frame = new byte[8 + json.Length];
        json.CopyTo(frame, 8);
        if (ShowSendLog)
            Debug.Log("Send[" + pack.Str("typ", "") + "_" + pack.Str("key", "") + "] len:" + frame.Length);
        Write(frame);
    }

    static void Write(byte[] frame)
    {
        BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
        try
        {
            m_stream.Write(frame, 0, frame.Length);
        }
        catch (Exception e)
        {
            Debug.LogWarning("NetClient send: " + e.Message);
            m_lostError = ConnectErrorType.SendFailed;
            m_connected = false;
        }
    }

    public static uint proto_get_last_session()
    {
        return m_sid;
    }

    public static bool IsConnected()
    {
        return m_connected;
    }

    public static bool IsVerified()
    {
        return m_connected && m_verified;
    }

    /// <summary>
    /// Connects again to the last server and repeats the last login verification.
    /// </summary>
    public static void Reconnect()
    {
        if (string.IsNullOrEmpty(ServerHost) || !m_autoReconnect)
            return;
        tos_login_verify verify = m_lastVerify;
        if (ConnectTo(ServerHost, ServerPort) == 0 && verify != null)
            Send(verify);
    }

    public static ConnectErrorType GetLostNetError()
    {
        return m_lostError;
    }

    public static ConnectErrorType GetConnectErrorType()
    {
        return m_lostError;
    }

    /// <summary>
    /// Off, Reconnect does nothing until the next verified login.
    /// </summary>
    public static void SetAutoReconnect(bool enable)
    {
        m_autoReconnect = enable;
    }

    public static void AllowSendLogServer(bool allow)
    {
        m_allowSendLogServer = allow;
    }

    /// <summary>
    /// Shows the waiting mask while the server holds the login in its queue.
    /// </summary>
    public static void ShowQueue()
    {
        UIManager.ShowMask("Waiting for the server...", float.PositiveInfinity);
    }

    /// <summary>
    /// Drops the connection and the login, so the player logs in again from the hall.
    /// </summary>
    public static void BackToLogin(bool clearVerify)
    {
        Close();
        if (clearVerify)
            m_lastVerify = null;
        UIManager.PopPanel<PanelHall>(new object[] { true, false, false, true }, false, null, true, LayerType.Chat, false, 0.5f);
    }

    public static void Close()
    {
        m_connected = false;
        m_verified = false;
        NetworkStream stream = m_stream;
        m_stream = null;
        if (stream != null)
            stream.Close();
        if (m_client != null)
            m_client.Close();
        m_client = null;
        m_readThread = null;
        lock (m_recvQueue)
            m_recvQueue.Clear();
    }

    public static void Release()
    {
        Close();
        m_lastVerify = null;
    }
}
