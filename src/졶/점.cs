// The plain names callers use for 점, the client.
global using NetLayer = 졶.점;
global using NetClient = 졶.점;
global using Net = 졶.점;
global using NetManager = 졶.점;
global using ProtoHandler = 졶.점;
global using NetHandlerRegistry = 졶.점;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace 졶
{
    // The connection code of 점 (the tsB3433... part) names its state and helper members
    // differently from the part that declares them (___.cs, pro_regloc.cs): these members
    // forward those names to the declared ones, and hold the few the declaring part lacks.
    static partial class 점
    {
        static 젛 젲종 { get { return listener; } set { listener = value; } }
        static ConnectErrorType 젲젱 { get { return connectError; } set { connectError = value; } }
        // TCP server address, and the UDP (fight) address with its defaults.
        static string 젲젳 { get { return ServerAddress; } set { ServerAddress = value; } }
        static int 젲젫 { get { return ServerPort; } set { ServerPort = value; } }
        static string 젲좇 { get { return host; } set { host = value; } }
        static int 젲졯 { get { return port; } set { port = value; } }
        static string 젲졏;
        static int 젲젷;
        static Socket 젲젨 { get { return socket; } set { socket = value; } }

        static byte[][] 젲졬 { get { return packetBuffers ?? (packetBuffers = new byte[MaxPacketCount][]); } }
        static int 젲졣 { get { return bufferReadIndex; } set { bufferReadIndex = value; } }
        static int 젲젒 { get { return bufferWriteIndex; } set { bufferWriteIndex = value; } }
        static int 젲졥 { get { return receivedLength; } set { receivedLength = value; } }
        static int 젲좀 { get { return expectedLength; } set { expectedLength = value; } }
        // Decrypted packet being read; a frame is at most 64 KB.
        static byte[] 젲져 { get { return receiveBuffer ?? (receiveBuffer = new byte[65536]); } }

        // Sent packets kept for a resend after a reconnect, at most MaxPacketCount of them.
        static Queue<byte[]> 젲젗 { get { return sendQueue ?? (sendQueue = new Queue<byte[]>()); } }
        static int 젲젥 { get { return MaxPacketCount; } }
        static int 젲접 { get { return sendSequence; } set { sendSequence = value; } }
        static int 젲젾 { get { return receiveSequence; } set { receiveSequence = value; } }
        // Send sequence at which sending first failed; 0 while sending works.
        static int 젲졹;
        static int 젲제 { get { return loginId; } set { loginId = value; } }
        static string 젲젯 { get { return sessionKey; } set { sessionKey = value; } }
        static int 젲젶;
        static uint 젲졚 { get { return packetSerial; } set { packetSerial = value; } }

        static Dictionary<string, MessageTime> 젲젢 { get { return requests ?? (requests = new Dictionary<string, MessageTime>()); } }
        static Dictionary<string, List<MethodHandler>> 젲졖 { get { return handlers ?? (handlers = new Dictionary<string, List<MethodHandler>>()); } }
        static Dictionary<int, Func<toc_base>> 젲좃 { get { return packetFactories ?? (packetFactories = new Dictionary<int, Func<toc_base>>()); } }
        static List<ErrorCallback> 젲젤 { get { return pendingCallbacks ?? (pendingCallbacks = new List<ErrorCallback>()); } }

        // Ping state: last answer time, server time of the last answer, ping under way, frame and
        // time it was sent, round trip, and seconds without an answer before the link counts as lost.
        static float 젲젺 { get { return lastReceiveTime; } set { lastReceiveTime = value; } }
        static float 젲젪;
        static bool 젲젍 { get { return isPinging; } set { isPinging = value; } }
        static int 젲젧;
        static float 젲졲 { get { return pingStartTime; } set { pingStartTime = value; } }
        static float 젲졽;
        static float 젲좆 = 30f;
        static Ping 젲젵 { get { return ping; } set { ping = value; } }
        static ref int 젲졎 { get { return ref pingTime; } }
        static Ping 젲좄 { get { return fallbackPing; } set { fallbackPing = value; } }
        static ref int 젲졩 { get { return ref fallbackPingTime; } }

        // Address mapping (GlobalConfig.addressMapping) on, and the two net log switches.
        static bool 젲좈;
        static bool 젲졠;
        static bool 젲졞;

        static Socket 졶(string host, int port, bool tcp)
        {
            return CreateSocket(host, port, tcp);
        }

        // The message factories by id (ProtoExport writes them into this class's static constructor), then Init.
        static 점()
        {
            foreach (Type type in typeof(점).Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(toc_base)) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    젲좃[((toc_base)Activator.CreateInstance(type)).Id] = () => (toc_base)Activator.CreateInstance(type);
                }
            }
            Init();
        }

        // The members callers reach under the plain names, on 점's own state.
        public static bool ShowSendLog { get { return 젲졠; } set { 젲졠 = value; } }
        public static bool ShowRecvLog { get { return 젲졞; } set { 젲졞 = value; } }
        public static string ServerHost { get { return ServerAddress; } set { ServerAddress = value; } }
        // Round trips in ms: the TCP ping as reported (at most 480), as measured, the fight link's; the handling time is not measured.
        public static int curNetWorkDelay { get { return 젮(); } }
        public static int netWorkDelay { get { return 졫(); } }
        public static int netWorkDelayBattle { get { return (int)(Singleton<UDPping>.Instance.ping * 1000f); } }
        public static int netWorkDelayActorHandle;

        public static void Setup() { 젲(); }
        public static int ConnectTo(string host, int port) { return 졶(host, port); }
        public static void SendData(CDict pack) { 졟(pack); }
        public static void SendProto(tos_base proto) { Send(proto); }
        public static void SendMessage(tos_base proto) { Send(proto); }
        public static void DealProto(string name, object proto) { 졶(name, proto); }
        public static void GetProto(byte[] data, int length, out string name, out object proto) { 졶(data, length, out name, out proto); }
        public static void Register(object target) { 졟(target); }
        public static void Unregister(object target) { 정(target); }
        public static void AllowSendLogServer(bool allow) { 졶(allow); }
        public static uint proto_get_last_session() { return 졛(); }
        // The settlement's record request: the player's match history.
        public static void SendRecordRequest() { Send(new tos_player_view_match_history { player_id = PlayerSystem.roleId }); }
        // Verified: connected, with the login id the connect answer gave.
        public static bool IsVerified() { return 졀() && 졭(); }
        public static ConnectErrorType GetLostNetError() { return 졨(); }
        public static ConnectErrorType GetConnectErrorType() { return 졨(); }
        // Off drops the login, so Reconnect does nothing until the next connect.
        public static void SetAutoReconnect(bool enable) { if (!enable) 좂(); }
        public static void Release() { 졑(); 좂(); }

        // The server holds the login in its queue.
        public static void ShowQueue()
        {
            UIManager.ShowMask("Waiting for the server...", float.PositiveInfinity);
        }

        public static void BackToLogin(bool clearLogin)
        {
            Close();
            if (clearLogin)
            {
                좂();
            }
            UIManager.PopPanel<PanelHall>(new object[] { true, false, false, true }, false, null, true, LayerType.Chat, false, 0.5f);
        }

        partial class MethodHandler
        {
            public object 졺졓 { get { return target; } set { target = value; } }
            public System.Reflection.MethodInfo 졺졄 { get { return method; } set { method = value; } }
        }

        partial class ErrorCallback
        {
            public string 졺젼 { get { return name; } set { name = value; } }
            public uint 졺졿 { get { return sid; } set { sid = value; } }
            public Action<toc_player_err_msg> 졺좁 { get { return callback; } set { callback = value; } }
        }

        // Per message name: how many were counted and their total size.
        partial class MessageTime
        {
            public int 졺졧 { get { return id; } set { id = value; } }
            public long 졺젔 { get { return time; } set { time = value; } }
        }

        partial class ConnectContext
        {
            public Socket 졺졤 { get { return socket; } set { socket = value; } }

            public void 졶()
            {
                Connect();
            }
        }
    }
}
