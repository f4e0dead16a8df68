/*
 * Holds the shared static state of a socket-based network client: the endpoint, a set of packet
 * byte buffers with index and count fields, receive and send buffers, sequence counters, ping
 * timing, and lookup tables for handlers, packet factories, callbacks and requests. The fields are
 * only declared here, so each starts at its language default (null, zero or false) until other
 * parts of this partial class assign it.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace 졶
{
    static partial class 점
    {
        const int MaxPacketCount = 100;

        /// <summary>
        /// The result comes entirely from 졀() and not from a field, so it can disagree with
        /// IsConnecting, which is set independently.
        /// </summary>
        public static bool IsConnected() { return 졀(); }
        public static bool IsConnecting;

        static Socket socket;
        private static string host;
        private static int port;
        /// <summary>
        /// A jagged array, so each slot is its own byte array and slots may differ in length.
        /// </summary>
        private static byte[][] packetBuffers;
        private static int bufferWriteIndex;
        private static int bufferReadIndex;
        private static int bufferCount;
        private static int receivedLength;
        private static int expectedLength;

        static 젛 listener;
        private static 점.ConnectErrorType connectError;
        private static bool hasConnectError;
        /// <summary>
        /// Holds whole byte arrays; the queue is null until assigned, so it must be created before
        /// anything is enqueued.
        /// </summary>
        static Queue<byte[]> sendQueue;
        static byte[] receiveBuffer;
        static int receiveOffset;
        private static int sendSequence;
        private static int receiveSequence;
        public static string ServerAddress;
        public static int ServerPort;
        private static string sessionKey;
        private static int loginId;
        private static int retryCount;
        private static string lastError;
        /// <summary>
        /// Because it is unsigned, incrementing past uint.MaxValue in an unchecked context wraps to
        /// zero instead of going negative.
        /// </summary>
        private static uint packetSerial;

        static bool isPinging;
        static float lastReceiveTime;
        private static float lastSendTime;
        private static float pingInterval;
        private static float reconnectDelay;
        private static int pingCount;
        /// <summary>
        /// Two separate UnityEngine.Ping slots, each paired below with its own result field and
        /// start-time field.
        /// </summary>
        private static Ping ping;
        private static Ping fallbackPing;
        private static int pingTime;
        private static int fallbackPingTime;
        private static float pingStartTime;
        private static float fallbackPingStartTime;
        /// <summary>
        /// Each string key maps to a list, so several handlers can share one key.
        /// </summary>
        private static Dictionary<string, List<MethodHandler>> handlers;
        /// <summary>
        /// Maps an int key to a factory that returns a toc_base.
        /// </summary>
        private static Dictionary<int, Func<toc_base>> packetFactories;
        private static List<ErrorCallback> pendingCallbacks;
        private static Dictionary<string, MessageTime> requests;
    }
}
