/*
 * Runs the client side of a TCP session with an optional UDP side channel: connecting with a JSON
 * handshake, framing, checksumming and XOR-ciphering each packet, and dispatching received
 * messages to handler methods registered by reflection. Outgoing TCP packets are numbered by 젲접
 * and kept in the bounded queue 젲젗, so that Reconnect can send id, token and counters and replay
 * only the packets the server reports as missing. A background thread fills the slot ring 젲졬 with
 * UDP datagrams, and Update drains that ring and the TCP stream on the main thread. Update also
 * runs a periodic ping whose replies, in Toc_login_ping, check that client and server clocks
 * advance together. Any failure closes the link and records the reason in 젲젱.
 */
namespace 졶 {
    internal static partial class 점 {
        /// <summary>
        /// Adds one message and its byte size to the per-name totals in 젲젢; sends and receives
        /// share this table. The entry is read, changed and written back, so the totals stay right
        /// even if MessageTime is a value type.
        /// </summary>
        private static void CountProto(string name, long size) {
            if (젲젢.ContainsKey(name)) {
                MessageTime c = 젲젢[name];
                c.졺졧++;
                c.졺젔 += size;
                젲젢[name] = c;
                return;
            }
            MessageTime entry = new MessageTime();
            entry.졺졧 = 1;
            entry.졺젔 = size;
            젲젢[name] = entry;
        }

        /// <summary>
        /// Clears the per-name message totals that 졟() writes out.
        /// </summary>
        public static void 졶() {
            젲젢.Clear();
        }

        /// <summary>
        /// Writes the totals as tab-separated text with a header row, one row per message name, to
        /// ProtoCount.txt under persistentDataPath. An IOException is ignored, so a failed write
        /// loses only the report.
        /// </summary>
        public static void 졟() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("name\tcount\tsize");
            foreach (string key in 젲젢.Keys) {
                MessageTime val = 젲젢[key];
                builder.AppendFormat("{0}\t{1}\t{2}\r\n", key, val.졺졧, val.졺젔);
            }
            try {
                System.IO.File.WriteAllText(UnityEngine.Application.persistentDataPath + "/ProtoCount.txt", builder.ToString());
            }
            catch (System.IO.IOException){}
        }

        /// <summary>
        /// Milliseconds between now and the Unix epoch taken as local time, rounded half away from
        /// zero and returned as a float.
        /// </summary>
        private static float GetTimestamp() {
            return (float)System.Math.Round((System.DateTime.Now - System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalMilliseconds, System.MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Gives each slot of the UDP ring a 1024-byte buffer; UdpReceiveLoop receives at most
        /// Length - 2 bytes into a slot, because bytes 0-1 store the datagram length.
        /// </summary>
        private static bool Init() {
            for (int i = 0; i < 젲졬.Length; i++)
            {
                젲졬[i] = new byte[1024];
            }
            return true;
        }

        /// <summary>
        /// Reads the handshake reply as UTF-8 JSON. It returns null, with error 졺젞, when 젲종.졶(out
        /// length) fails. A reply whose "ok" is false is still returned, with 젲젱 set to 졺젙, so
        /// callers must check either the error type or "ok" themselves.
        /// </summary>
        private static CDict ReadConnectResponse() {
            int length;
            if (!젲종.졶(out length))
            {
                Log("Haven't received response package!", new object[]{});
                젲젱 = ConnectErrorType.졺젞;
                return null;
            }
            string json = System.Text.Encoding.UTF8.GetString(젲종.졟(), 0, length);
            Log("Response package: {0} bytes", new object[]{length});
            CDict cDict = CJsonHelper.Load(json) as CDict;
            if (!cDict.Bool("ok", false))
            {
                Log("Response package error: {0}", new object[]{cDict.Str("msg", "")});
                젲젱 = ConnectErrorType.졺젙;
            }
            return cDict;
        }

        /// <summary>
        /// Handshake packets go out as plain UTF-8 JSON through 젲종.Send, without the checksum
        /// header, cipher or resend queue that SendRaw applies.
        /// </summary>
        private static bool SendConnectPack(CDict pack) {
            string json = CJsonHelper.Save(pack);
            Log("SendConnectPack:\t{0} chars", new object[]{json.Length});
            byte[] array = System.Text.Encoding.UTF8.GetBytes(json);
            return 젲종.Send(array);
        }

        /// <summary>
        /// Opens a connected TCP or UDP socket, or returns null when resolution or connecting
        /// fails. When 젲좈 is set, "host:port" is first looked up in GlobalConfig.addressMapping; a
        /// mapped value "h2:7001" replaces both host and port, while "h2" alone replaces only the
        /// host.
        /// </summary>
        private static System.Net.Sockets.Socket CreateSocket(string host, int port, bool tcp) {
            if (젲좈)
            {
                string mappedAddress = GlobalConfig.addressMapping.Str(host + ":" + port, "");
                if (!string.IsNullOrEmpty(mappedAddress))
                {
                    string[] array = mappedAddress.Split(':');
                    host = array[0];
                    if (array.Length > 1)
                    {
                        port = System.Int32.Parse(array[1]);
                    }
                }
                Driver.SendLogServerUnique(1201, "[{0}]启用BGP转发[{1}:{2}]", new object[]
                {
                    (!tcp) ? "udp" : "tcp",
                    host,
                    port
                });
            }
            System.Net.IPAddress iPAddress;
            // A literal IP is used as is; a name is resolved through DNS and only the first
            // address is tried.
            if (!System.Net.IPAddress.TryParse(host, out iPAddress))
            {
                try
                {
                    iPAddress = System.Net.Dns.GetHostEntry(host).AddressList[0];
                }
                catch (System.Exception ex)
                {
                    if (젲좈)
                    {
                        Driver.SendLogServer(1202, "BGP域名解析失败：{0}  error:{1}", new object[]
                        {
                            host,
                            ex.Message
                        });
                    }
                    return null;
                }
            }
            System.Net.Sockets.Socket socket;
            if (tcp)
            {
                socket = new System.Net.Sockets.Socket(iPAddress.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            }
            else
            {
                socket = new System.Net.Sockets.Socket(iPAddress.AddressFamily, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
            }
            try
            {
                // The connect call blocks; for UDP it only fixes the default peer, so Send and
                // Receive need no endpoint.
                socket.Connect(iPAddress, port);
                return socket;
            }
            catch (System.Exception ex2)
            {
                if (젲좈)
                {
                    Driver.SendLogServer(1203, "BGP连接失败：{0}:{1}  error:{2}", new object[]
                    {
                        iPAddress,
                        port,
                        ex2.Message
                    });
                }
            }
            // Reached only after a failed connect; the socket is closed so it does not leak.
            socket.Close();
            return null;
        }

        /// <summary>
        /// Opens the TCP link in two bounded stages: up to 3 s for ConnectContext.졶 on a worker
        /// thread, then up to 3 more seconds of polling Connected. Close() runs first so the old 젲종
        /// is dropped, and counters and the resend queue are left untouched.
        /// </summary>
        private static bool ConnectTcp() {
            Close();
            float realtimeSinceStartup = UnityEngine.Time.realtimeSinceStartup;
            ConnectContext connector = new ConnectContext();
            connector.졺졤 = null;
            System.Threading.Thread thread = new System.Threading.Thread(connector.졶);
            thread.Start();
            // After a join timeout the worker thread keeps running; only the error 졺졷 is recorded.
            if (!thread.Join(3000))
            {
                Log("Connection overtime 1:  {0}", new object[]{젲젳});
                젲젱 = ConnectErrorType.졺졷;
                return false;
            }
            if (connector.졺졤 == null)
            {
                Log("Failed to create socket: {0}", new object[]{젲젳});
                젲젱 = ConnectErrorType.졺젉;
                return false;
            }
            // Polls once per millisecond, measured against realtimeSinceStartup from before the
            // thread started, so both stages together stay near 6 s.
            while (!connector.졺졤.Connected)
            {
                if (UnityEngine.Time.realtimeSinceStartup > realtimeSinceStartup + 3f)
                {
                    try
                    {
                        Log("Connection overtime 2:  {0}", new object[]{connector.졺졤.RemoteEndPoint});
                    }
                    catch (System.Exception){}
                    connector.졺졤.Close();
                    젲젱 = ConnectErrorType.졺졷;
                    Driver.SendLogServer(1302, "超时2 {0}", new object[]{젲젳});
                    return false;
                }
                System.Threading.Thread.Sleep(1);
            }
            // Disables Nagle so small game packets are sent at once.
            connector.졺졤.NoDelay = true;
            젲종 = new 젛(connector.졺졤);
            Log("tcp conneted:{0}", new object[]{connector.졺졤.Connected});
            try
            {
                Log("Successfully created socket: {0}", new object[]{connector.졺졤.RemoteEndPoint});
            }
            catch (System.Exception){}
            // 젲젺 is set to the connect time and 젲젪 to 0, so the first ping is sent 2 s later and
            // skips the clock check in Toc_login_ping. 젲젱 is reset to 졺젴, which clears any stale
            // 졺젙 that the login check in 졶(host, port) would otherwise misread.
            젲젺 = UnityEngine.Time.realtimeSinceStartup;
            젲젪 = 0f;
            젲젍 = false;
            젲젱 = ConnectErrorType.졺젴;
            return true;
        }

        /// <summary>
        /// Starts a fresh session. It returns 0 on success (with id and token stored), 2 when
        /// connecting or the 3000 wait fails, 1 when no response can be read, and 5 when the server
        /// rejects the handshake. All send and receive counters and the resend queue are reset, so
        /// the cipher seeds restart from 1 on both sides.
        /// </summary>
        public static int 졶(string host, int port) {
            젲접 = 0;
            젲젾 = 0;
            젲졹 = 0;
            좂();
            젲젳 = host;
            젲젫 = port;
            if (!ConnectTcp())
            {
                return 2;
            }
            // An empty dictionary marks a new login; Reconnect sends sid, rid, id and token
            // instead.
            SendConnectPack(new CDict());
            if (!젲종.졶(3000))
            {
                Log("Response package overtime!", new object[0]);
                젲젱 = ConnectErrorType.졺졆;
                return 2;
            }
            CDict cDict = ReadConnectResponse();
            if (cDict == null)
            {
                return 1;
            }
            // A rejected reply still returns a dictionary, so rejection is detected through the
            // error type that ReadConnectResponse set.
            if (젲젱 == ConnectErrorType.졺젙)
            {
                return 5;
            }
            젲제 = cDict.Int("id", 0);
            젲젯 = cDict.Str("token", "");
            return 0;
        }

        /// <summary>
        /// Resumes the stored session on a new TCP link. 젲접 and 젲젾 are not reset, so the per-packet
        /// cipher seeds stay in step with the server. It returns false whenever the link, handshake
        /// or replay fails.
        /// </summary>
        public static bool Reconnect() {
            // 졭() is false once 좂() or a rejected resume has set 젲제 to -1; only a new login can
            // then restore it.
            if (!졭())
            {
                Log("The connection has been discarded. Can't reconnect.", new object[0]);
                return false;
            }
            if (!ConnectTcp())
            {
                Log("Can't connect to the target network. Retrying...", new object[0]);
                if (젲젱 == ConnectErrorType.졺젉)
                {
                    Driver.SendLogServer(1301, "创建Socket失败 Host:{0} Port:{1}", new object[]
                    {
                        젲젳,
                        젲젫
                    });
                }
                else if (젲젱 == ConnectErrorType.졺졷)
                {
                    Driver.SendLogServer(1301, "连接Socket超时 Host:{0} Port:{1}", new object[]
                    {
                        젲젳,
                        젲젫
                    });
                }
                return false;
            }
            // Snapshot of the resend queue, oldest first; each entry is already ciphered with its
            // own send id and can be sent again unchanged.
            byte[][] array = 젲젗.ToArray();
            // Send id just before the oldest queued packet. Example: with 젲접 = 105 and five queued
            // packets (ids 101-105), start is 100.
            int start = 젲접 - array.Length;
            CDict cDict = new CDict();
            cDict["sid"] = start;
            cDict["rid"] = 젲젾;
            cDict["id"] = 젲제;
            cDict["token"] = 젲젯;
            SendConnectPack(cDict);
            if (!젲종.졶(3000))
            {
                Log("Response package overtime!", new object[0]);
                젲젱 = ConnectErrorType.졺졆;
                return false;
            }
            cDict = ReadConnectResponse();
            if (cDict == null)
            {
                Log("Can't get data. Retrying...", new object[0]);
                Close();
                Driver.SendLogServer(1302, "响应包超时或未收到 Host:{0} Port:{1}", new object[]
                {
                    젲젳,
                    젲젫
                });
                return false;
            }
            if (!cDict.Bool("ok", false))
            {
                젲제 = -1;
                Close();
                Log("The connection has been discarded. Log in again.", new object[0]);
                젲젱 = ConnectErrorType.졺젙;
                Driver.SendLogServer(1302, "响应包被拒绝 Host:{0} Port:{1} Msg:{2}", new object[]
                {
                    젲젳,
                    젲젫,
                    cDict.Str("msg", "")
                });
                return false;
            }
            // The reply's rid is the last send id the server has; with start 100 and rid 102, i
            // begins at 2 and ids 103-105 are resent in order. An rid below start gives a negative
            // index.
            for (int i = cDict.Int("rid", 0) - start; i < array.Length; i++)
            {
                if (!젲종.Send(array[i]))
                {
                    Log("Failed to reissue {0}/{1}", new object[]
                    {
                        i,
                        array.Length
                    });
                    Close();
                    젲젱 = ConnectErrorType.졺졡;
                    Driver.SendLogServer(1302, string.Format("协议补发失败 Host:{0} Port:{1} Length:{2}/{3}", new object[]
                    {
                        젲젳,
                        젲젫,
                        i,
                        array.Length
                    }), new object[0]);
                    return false;
                }
            }
            젲젪 = 0f;
            젲젍 = false;
            // When 졒졆.조() is true, the UDP channel is reopened to its last host and port.
            if (global::졶.젗.졒졆.조())
            {
                졃();
            }
            Log("Successfully reconnected", new object[0]);
            GameNetManager.beginReconect = false;
            GameNetManager.singleton.Init();
            젲젱 = ConnectErrorType.졺젴;
            return true;
        }

        /// <summary>
        /// Reopens UDP to the stored 젲좇 and 젲졯, then sends tos_fight_spectate with 젟.젮졥. It does
        /// nothing once 졑() has cleared the host.
        /// </summary>
        public static void 졃() {
            if (젲좇 != null)
            {
                졟(젲좇, 젲졯);
                global::졶.젗.졶(new tos_fight_spectate
                {
                    player_id = global::졶.젟.젮졥
                });
            }
        }

        /// <summary>
        /// Drops only the TCP side; session id, token, counters and the resend queue survive so
        /// that Reconnect can resume.
        /// </summary>
        public static void Close() {
            if (젲종 != null)
            {
                젲종.Close();
                젲종 = null;
            }
        }

        /// <summary>
        /// 젲젨 is cleared before Close so that UdpReceiveLoop, whose Receive then throws, sees the
        /// change and exits without logging. Clearing 젲좇 stops 졃() from reopening the channel.
        /// </summary>
        public static void 졑() {
            if (젲젨 != null)
            {
                System.Net.Sockets.Socket socket = 젲젨;
                젲젨 = null;
                socket.Close();
            }
            젲좇 = null;
            젲졯 = 0;
        }

        /// <summary>
        /// Forgets the session: with 젲제 = -1 Reconnect refuses, and the emptied resend queue can no
        /// longer be replayed.
        /// </summary>
        public static void 좂() {
            젲제 = -1;
            젲젯 = null;
            젲젗.Clear();
        }

        /// <summary>
        /// Opens the UDP channel, falling back to 젲졏 and 젲젷 for an empty host or a zero port. Any
        /// earlier channel is closed first, and its receive thread ends because 젲젨 no longer
        /// matches its socket.
        /// </summary>
        public static void 졟(string host, int port) {
            if (string.IsNullOrEmpty(host))
            {
                host = 젲졏;
            }
            if (port == 0)
            {
                port = 젲젷;
            }
            졑();
            젲좇 = host;
            젲졯 = port;
            System.Net.Sockets.Socket socket = CreateSocket(host, port, false);
            if (socket == null)
            {
                return;
            }
            젲젨 = socket;
            // Read index, write index and in-slot offset all start at 0, so the ring begins empty.
            젲졣 = (젲젒 = 0);
            젲졥 = 0;
            new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(UdpReceiveLoop)) {IsBackground = true}.Start(socket);
        }

        /// <summary>
        /// Yields the next decrypted message in 젲져, with the 4-byte checksum first and the content
        /// after it. Ring slots are taken before the TCP stream. A false result (no data, a bad
        /// length or a checksum mismatch) ends the drain loop in Update for this frame.
        /// </summary>
        private static bool TryReceive(out int length) {
            // While TCP is not up, every queued UDP slot is thrown away by moving the read index
            // to the write index.
            if (!졀())
            {
                젲졣 = 젲젒;
                젲졥 = 0;
                length = 0;
                return false;
            }
            // A slot can hold several sub-packets, each laid out as a 2-byte length, a 4-byte seed
            // and the ciphered payload; 젲졥 is the read offset within the slot.
            if (젲졣 != 젲젒)
            {
                byte[] array = 젲졬[젲졣];
                if (젲졥 <= 0)
                {
                    // The end of the slot is the stored datagram length plus the 2 length bytes.
                    // Example: a 20-byte datagram gives 22, and parsing starts at offset 2.
                    젲좀 = array[0] + (array[1] << 8) + 2;
                    젲졥 = 2;
                }
                // Fewer than 6 bytes left means there is no room for another sub-packet header, so
                // the whole slot is skipped.
                if (젲졥 + 6 > 젲좀)
                {
                    Logger.Error(string.Format("udp part error len: {0} + {1} > {2}", 젲졥, 6, 젲좀), null);
                    int next = 젲졣 + 1;
                    if (next >= 젲졬.Length)
                    {
                        next = 0;
                    }
                    젲졣 = next;
                    젲졥 = 0;
                    length = 0;
                    return false;
                }
                // The length field counts 4 bytes that are not part of the payload. Example: a
                // field of 18 gives a 14-byte payload; 2 + 6 + 14 = 22 fits the 22-byte slot
                // exactly.
                length = (array[젲졥] + (array[젲졥 + 1] << 8)) - 4;
                // A payload under 4 bytes cannot hold the checksum, and one running past the slot
                // end is corrupt; both make the rest of the slot be skipped.
                bool badLength = length < 4 || 젲졥 + 6 + length > 젲좀;
                if (badLength)
                {
                    Logger.Error(string.Format("udp part error len: {0} + {1} > {2}", 젲졥, length, 젲좀), null);
                    // Jumping to the end makes the check below move on to the next slot.
                    젲졥 = 젲좀;
                    length = 0;
                }
                else
                {
                    // Little-endian 32-bit seed for this sub-packet's cipher key.
                    uint seed = (uint)((int)array[젲졥 + 2] + ((int)array[젲졥 + 3] << 8) + ((int)array[젲졥 + 4] << 16) + ((int)array[젲졥 + 5] << 24));
                    젲졥 += 6;
                    XorCipher(array, 젲져, seed, length, 젲졥, 0);
                    젲졥 += length;
                }
                // When the slot is used up, the read index moves on, wrapping to 0, and the offset
                // resets for the next slot.
                if (젲졥 >= 젲좀)
                {
                    int next = 젲졣 + 1;
                    if (next >= 젲졬.Length)
                    {
                        next = 0;
                    }
                    젲졣 = next;
                    젲졥 = 0;
                }
                if (badLength)
                {
                    return false;
                }
            }
            else
            {
                // TCP packets are deciphered with the next receive counter, so 젲젾 must advance
                // exactly as the server's send count does; each TCP packet read moves it forward
                // by one.
                if (젲종 != null && 젲종.졶(out length))
                {
                    XorCipher(젲종.졟(), 젲져, (uint)(젲젾 += 1), length, 0, 0);
                }
                else
                {
                    length = 0;
                    return false;
                }
            }
            // The first 4 bytes carry a little-endian Adler-32 value over bytes 4 through length -
            // 1.
            uint receivedCrc = (uint)((int)젲져[0] + ((int)젲져[1] << 8) + ((int)젲져[2] << 16) + ((int)젲져[3] << 24));
            uint computedCrc = Checksum(젲져, 4, length);
            bool result;
            if (receivedCrc == computedCrc)
            {
                result = true;
            }
            else
            {
                Logger.Warning(string.Format("recv crc error: {0:x}!={1:x}", receivedCrc, computedCrc), null);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Background receive thread for one UDP socket. It writes into the slot at the write index
        /// and publishes it by advancing 젲젒, while TryReceive on the main thread reads from 젲졣.
        /// </summary>
        private static void UdpReceiveLoop(object state)
        {
            System.Net.Sockets.Socket socket = state as System.Net.Sockets.Socket;
            System.DateTime minValue = System.DateTime.MinValue;
            // The loop stops as soon as 졑() or 졟(host, port) replaces or clears 젲젨.
            while (젲젨 == socket)
            {
                int next = 젲젒 + 1;
                if (next >= 젲졬.Length)
                {
                    next = 0;
                }
                // One slot is always left empty so that a full ring can be told apart from an
                // empty one; when full, the thread waits 1 ms, and the warning is logged at most
                // once every 10 s.
                if (next == 젲졣)
                {
                    System.DateTime now = System.DateTime.Now;
                    if (now > minValue)
                    {
                        Logger.Warning("udp overflow!", null);
                        minValue = now.AddSeconds(10.0);
                    }
                    System.Threading.Thread.Sleep(1);
                }
                else
                {
                    byte[] array = 젲졬[젲젒];
                    int received;
                    try
                    {
                        // The datagram goes in at offset 2, leaving bytes 0-1 for its length.
                        received = socket.Receive(array, 2, array.Length - 2, System.Net.Sockets.SocketFlags.None);
                    }
                    catch (System.Exception ex)
                    {
                        if (젲젨 != socket)
                        {
                            break;
                        }
                        Logger.Error(ex.Message, null);
                        // On an error with the socket no longer connected, and with 졒졆.조() true,
                        // 졃() opens a new socket and thread, and this one exits.
                        if (!socket.Connected && global::졶.젗.졒졆.조())
                        {
                            졃();
                            break;
                        }
                        continue;
                    }
                    // Datagrams shorter than 12 bytes are dropped and the slot is reused.
                    if (received < 12 || received > array.Length - 2)
                    {
                        Logger.Error("udp recv len error: " + received, null);
                    }
                    else
                    {
                        // The length is written before 젲젒 moves, so the reader never sees a slot
                        // without its length.
                        array[0] = (byte)received;
                        array[1] = (byte)(received >> 8);
                        젲젒 = next;
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame pump. It drains and dispatches every message that passes its checks, guards
        /// against implausible time values, and drives the ping. It returns true only while TCP is
        /// up and the ping has not timed out, and it closes the link and returns false otherwise.
        /// </summary>
        public static bool Update() {
            int length;
            while (TryReceive(out length))
            {
                string name = string.Empty;
                object proto = null;
                // A message that fails to parse is skipped without ending the loop; one whose
                // proto was cleared by the hook is counted but not dispatched.
                if (졶(젲져, length, out name, out proto))
                {
                    CountProto(name, (long)length);
                    if (proto != null)
                    {
                        // While recording, a message either goes only to the recorder through
                        // DealSkipProto or is both recorded and dispatched.
                        if (BattleRecordManager.singleton.isRecording)
                        {
                            if (BattleRecordManager.singleton.recordWriter.isSkipProto)
                            {
                                BattleRecordManager.singleton.recordWriter.DealSkipProto(젲져, length, name, proto);
                            }
                            else
                            {
                                BattleRecordManager.singleton.recordWriter.AddProto(젲져, length, proto);
                                졶(name, proto, false);
                            }
                        }
                        else
                        {
                            졶(name, proto, false);
                        }
                    }
                }
            }
            float now = UnityEngine.Time.realtimeSinceStartup;
            // A realtimeSinceStartup outside 0 to 2,592,000 seconds ends the session completely,
            // not just the link.
            if (now < 0f || now > 2.592E+06f)
            {
                Logger.Error("time error! " + now, null);
                Close();
                좂();
                젲젱 = ConnectErrorType.졺졂;
                Driver.SendLogServer(1308, "time error! " + now, new object[0]);
                return false;
            }
            if (젲종 != null)
            {
                // 졀() treats 젲종.졶() returning false as a lost link, which is logged as
                // "Disconnected".
                if (젲종.졶())
                {
                    if (!젲젍)
                    {
                        // A new ping goes out once no ping is pending and 2 s have passed since
                        // 젲젺, which is the send time of the last answered ping (or the connect
                        // time).
                        if (now >= 젲젺 + 2f)
                        {
                            CDict cDict = new CDict();
                            // Average frame rate over the interval. Example: 120 frames in 2 s
                            // gives 60.
                            cDict["fps"] = (float)(Driver.TotalFrame - 젲젧) / (now - 젲젺);
                            cDict["delay"] = Driver.MaxDelayTime;
                            cDict["tcp_ping"] = 젮();
                            cDict["server_ping"] = 졉();
                            cDict["out_ping"] = 졅();
                            bool isBattle = UIManager.IsBattle();
                            cDict["fight"] = isBattle;
                            if (isBattle)
                            {
                                if (Singleton<UDPping>.Instance != null)
                                {
                                    cDict["udp_ping"] = Singleton<UDPping>.Instance.ping * 1000f;
                                }
                                BattleDataCenter battleDataCenter = BattleDataCenter.singleton;
                                if (battleDataCenter != null)
                                {
                                    if (battleDataCenter.playerDic != null)
                                    {
                                        cDict["fight_actor"] = battleDataCenter.playerDic.Count;
                                    }
                                    cDict["fight_time"] = UnityEngine.Time.time - battleDataCenter.StartClientTime;
                                    cDict["fight_hero"] = battleDataCenter.heroMainCfgID;
                                }
                            }
                            cDict["mem"] = UnityEngine.Profiler.GetTotalAllocatedMemory();
                            Send(new tos_login_ping
                            {
                                client_time = now,
                                info = cDict
                            });
                            Driver.MaxDelayTime = 0f;
                            젲젧 = Driver.TotalFrame;
                            // 젲졲 is the send time that 젮, 졫 and GetPingTime use to grow their
                            // estimates while the reply is pending.
                            젲졲 = now;
                            젲젍 = true;
                            젲좄 = new UnityEngine.Ping("180.76.76.76");
                            젲젵 = new UnityEngine.Ping(젲젳);
                        }
                        return true;
                    }
                    // Timeout is measured from 젲젺, not from the pending send. Example: a ping
                    // answered after being sent at t = 100, with 젲좆 = 10, allows the pending one
                    // until t = 110.
                    if (now < 젲젺 + 젲좆)
                    {
                        return true;
                    }
                    Log("ping overtime", new object[0]);
                    젲젱 = ConnectErrorType.졺젹;
                    Driver.SendLogServer(1310, 젲좆 + "s", new object[0]);
                }
                else
                {
                    Log("Disconnected", new object[0]);
                    젲젱 = ConnectErrorType.졺젡;
                    Driver.SendLogServer(1311, "", new object[0]);
                }
                젲종.Close();
                젲종 = null;
            }
            return false;
        }

        /// <summary>
        /// Decodes the packet in data; bytes 0-3 hold the checksum, so content starts at offset 4.
        /// It returns false only when the binary body fails to load. name is the key used for
        /// dispatch and statistics.
        /// </summary>
        public static bool 졶(byte[] data, int length, out string name, out object proto) {
            name = string.Empty;
            proto = null;
            // Content that starts with the bytes of '{"' is read as JSON and named "toc_" + typ +
            // "_" + key; anything else is binary.
            if (data[4] == 123 && data[5] == 34)
            {
                string json = System.Text.Encoding.UTF8.GetString(data, 4, length - 4);
                object parsed = CJsonHelper.Load(json);
                proto = parsed;
                CDict cDict = parsed as CDict;
                name = string.Format("{0}{1}{2}{3}", new object[]
                {
                    "toc_",
                    cDict.Str("typ", ""),
                    "_",
                    cDict.Str("key", "")
                });
                if (젲졠)
                {
                    if (점.졶(name))
                    {
                        Log("\tRecv[{0}_{1}]:\t{2}\n", new object[]
                        {
                            cDict.Str("typ", ""),
                            cDict.Str("key", ""),
                            json
                        });
                    }
                }
            }
            else
            {
                // Binary layout after the checksum: a 4-byte message id, then the body that
                // toc_base.Load reads.
                System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(new System.IO.MemoryStream(data));
                try
                {
                    binaryReader.BaseStream.Position = 4L;
                    int key = binaryReader.ReadInt32();
                    // 젲좃 maps a message id to a factory that creates an empty message of that
                    // type.
                    toc_base toc_base = 젲좃[key]();
                    name = toc_base.Name;
                    proto = toc_base;
                    if (UnityEngine.Application.isEditor)
                    {
                        MsgFlowPanel.instance.AppendMsg(toc_base);
                    }
                    if (젲졠)
                    {
                        if (점.졶(name))
                        {
                            Log("\tRecv[{0}] len:{1}...\n", new object[]{name, length});
                        }
                    }
                    try
                    {
                        toc_base.Load(binaryReader);
                        if (젲졞)
                        {
                            if (점.졶(name))
                            {
                                Log(Util.InfoVO(2, proto), new object[0]);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error("Proto Error, " + name + " : " + ex.Message, null);
                        return false;
                    }
                    // When this hook call returns true, the message is still reported as parsed
                    // but proto is cleared, so Update neither records nor dispatches it.
                    if (global::졶.졏.졶(HookType.Net_TcpRecv, 0, new object[]{toc_base}))
                    {
                        proto = null;
                    }
                }
                finally
                {
                    if (binaryReader != null)
                    {
                        ((System.IDisposable)binaryReader).Dispose();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// JSON messages are numbered by their own counter 젲젶, separate from the binary sid counter
        /// 젲졚.
        /// </summary>
        public static void 졟(CDict pack) {
            pack["sid"] = (젲젶 += 1);
            string value = CJsonHelper.Save(pack);
            string name = "toc_" + pack.Str("typ", "") + "_" + pack.Str("key", "");
            SendRaw(name, value);
        }

        public static void 졶(string typ, string key, object val = null) {
            CDict cDict = new CDict();
            cDict["typ"] = typ;
            cDict["key"] = key;
            if (val != null)
            {
                cDict["val"] = val;
            }
            졟(cDict);
        }

        /// <summary>
        /// Binary sids come from 젲졚, which UDP sends share, so the sid values are unique across
        /// both channels.
        /// </summary>
        public static void Send(tos_base proto) {
            proto.sid = (젲졚 += 1u);
            SendRaw(proto.Name, proto);
        }

        /// <summary>
        /// Keeps at most one error callback per message name: sending the same message again
        /// replaces the stored sid and callback, and only a reply carrying the newest sid finds it.
        /// </summary>
        public static void Send(tos_base proto, System.Action<toc_player_err_msg> uniqueCallBack) {
            proto.sid = (젲졚 += 1u);
            SendRaw(proto.Name, proto);
            if (uniqueCallBack != null)
            {
                string name = proto.Name;
                bool found = false;
                for (int i = 0; i < 젲젤.Count; i++)
                {
                    if (젲젤[i].졺젼 == name)
                    {
                        젲젤[i].졺졿 = proto.sid;
                        젲젤[i].졺좁 = uniqueCallBack;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    젲젤.Add(new ErrorCallback
                    {
                        졺젼 = proto.Name,
                        졺졿 = proto.sid,
                        졺좁 = uniqueCallBack
                    });
                }
            }
        }

        /// <summary>
        /// Runs the callback whose sid matches the error message. Clearing it before the call makes
        /// it run at most once, even if the callback sends again. Entries stay in the list with a
        /// null callback.
        /// </summary>
        public static void 졶(toc_player_err_msg msg) {
            for (int i = 0; i < 젲젤.Count; i++)
            {
                if (젲젤[i].졺졿 == msg.sid)
                {
                    System.Action<toc_player_err_msg> result_function = 젲젤[i].졺좁;
                    젲젤[i].졺좁 = null;
                    if (result_function != null)
                    {
                        result_function(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Symmetric XOR stream: applying it twice with the same seed restores the data, and source
        /// and target may be the same array. Byte i uses byte i &amp; 3 of the key, lowest first,
        /// so byte 5 uses bits 8-15.
        /// </summary>
        private static void XorCipher(byte[] source, byte[] target, uint seed, int count, int sourceOffset = 0, int targetOffset = 0) {
            // uint arithmetic wraps modulo 2^32, so every seed maps to exactly one 32-bit key.
            uint key = seed * 2882356121u ^ 305419896u;
            for (int i = 0; i < count; i++)
            {
                target[i + targetOffset] = (byte)(source[i + sourceOffset] ^ (byte)(key >> 8 * (i & 3)));
            }
        }

        /// <summary>
        /// Adler-32 over data[start..end), where end -1 means the whole array. Callers pass an
        /// explicit end because GetBuffer() can return more bytes than were written.
        /// </summary>
        private static uint Checksum(byte[] data, int start = 0, int end = -1) {
            uint s1 = 1u;
            uint s2 = 0u;
            if (end < 0)
            {
                end = data.Length;
            }
            for (int i = start; i < end; i++)
            {
                s1 = (s1 + data[i]) % 65521u;
                s2 = (s2 + s1) % 65521u;
            }
            return (s2 << 16) + s1;
        }

        /// <summary>
        /// Frames, checksums, ciphers, queues and sends one TCP message. Each call uses up a send
        /// id even when nothing goes out, so the queue still holds the packet for Reconnect to
        /// replay. When the Net_TcpSend hook call returns true, the message is not sent.
        /// </summary>
        private static void SendRaw(string name, object payload) {
            if (!global::졶.졏.졶(HookType.Net_TcpSend, 0, new object[]{payload}))
            {
                if (젲졠)
                {
                    if (점.졶(name))
                    {
                        Log("Send[{0}]:\t{1}\n", new object[]{name, Util.InfoVO(1, payload)});
                    }
                }
                byte[] array;
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream))
                    {
                        // Leaves 4 bytes at the front for the checksum, which is filled in once
                        // the body is written.
                        binaryWriter.BaseStream.Position += 4L;
                        if (payload is tos_base)
                        {
                            tos_base tos_base = payload as tos_base;
                            binaryWriter.Write(tos_base.Id);
                            tos_base.Save(binaryWriter);
                            if (UnityEngine.Application.isEditor)
                            {
                                MsgFlowPanel.instance.AppendMsg(tos_base);
                            }
                        }
                        else
                        {
                            binaryWriter.Write(System.Text.Encoding.UTF8.GetBytes(payload as string));
                        }
                        binaryWriter.Flush();
                        // Checksum covers everything after the first 4 bytes; the writer then goes
                        // back to offset 0 to store it.
                        uint val = Checksum(memoryStream.GetBuffer(), 4, (int)memoryStream.Length);
                        memoryStream.Position = 0L;
                        binaryWriter.Write(val);
                        binaryWriter.Flush();
                        CountProto(name, (long)memoryStream.Length);
                        array = memoryStream.ToArray();
                    }
                }
                // The whole frame is ciphered in place with the new send id, and the server must
                // use the same seed to decipher it.
                XorCipher(array, array, (uint)(젲접 += 1), array.Length, 0, 0);
                젲젗.Enqueue(array);
                // Only the newest 젲젥 packets are kept, which limits how far a reconnect can
                // replay.
                while (젲젗.Count > 젲젥)
                {
                    젲젗.Dequeue();
                }
                // While offline, 젲졹 remembers the first send id that could not go out. Once 젲젥
                // more ids have been used, the queue no longer reaches back to it, so the session
                // is dropped and the player must log in again.
                if (!졀())
                {
                    if (젲졹 <= 0)
                    {
                        젲졹 = 젲접;
                    }
                    if (젲접 >= 젲졹 + 젲젥)
                    {
                        좂();
                        Log("The connection has been discarded. Log in again.", new object[0]);
                        젲젱 = ConnectErrorType.졺졼;
                        Driver.SendLogServer(1309, "sendId:{0} errorId:{1}", new object[]
                        {
                            젲접,
                            젲졹
                        });
                    }
                    else
                    {
                        Log("Connection abnormality. Try to connect again.", new object[0]);
                    }
                }
                else
                {
                    // A failed send marks this id in 젲졹 and closes the link; the packet stays
                    // queued for Reconnect.
                    if (!젲종.Send(array))
                    {
                        젲졹 = 젲접;
                        Close();
                        젲젱 = ConnectErrorType.졺졌;
                        Driver.SendLogServer(1312, "", new object[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a binary message over UDP, returning true only when every byte was sent. It
        /// requires both the UDP socket and a live TCP link. The layout is sid, checksum, first,
        /// second, message id, then the body.
        /// </summary>
        public static bool 졶(uint first, uint second, tos_base proto) {
            if (젲졠)
            {
                if (점.졶(proto.Name))
                {
                    UnityEngine.Debug.LogWarning("## send udp " + proto);
                }
            }
            bool result;
            if (젲젨 == null)
            {
                Logger.Error("SendUdp err, udp already closed.", null);
                result = false;
            }
            else
            {
                // UDP sends are refused while TCP is down, as received UDP data is discarded then
                // as well.
                if (!졀())
                {
                    result = false;
                }
                else
                {
                    proto.sid = (젲졚 += 1u);
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                    {
                        using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream))
                        {
                            // The sid stays unciphered at offset 0 so the receiver can rebuild the
                            // key; the checksum covers bytes 8 to the end.
                            binaryWriter.Write(proto.sid);
                            binaryWriter.BaseStream.Position += 4L;
                            binaryWriter.Write(first);
                            binaryWriter.Write(second);
                            binaryWriter.Write(proto.Id);
                            proto.Save(binaryWriter);
                            binaryWriter.Flush();
                            int length = (int)memoryStream.Length;
                            byte[] buffer = memoryStream.GetBuffer();
                            uint val = Checksum(buffer, 8, length);
                            memoryStream.Position = 4L;
                            binaryWriter.Write(val);
                            binaryWriter.Flush();
                            CountProto(proto.Name, (long)length);
                            // Everything after the sid is ciphered with sid ^ length. Example: sid
                            // 7 and length 40 give seed 47, and bytes 4-39 are ciphered.
                            XorCipher(buffer, buffer, proto.sid ^ (uint)length, length - 4, 4, 4);
                            // Only length bytes are sent, because the stream buffer may be larger.
                            result = (젲젨.Send(buffer, length, System.Net.Sockets.SocketFlags.None) == length);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Calls every handler registered under the given name with proto, in registration order.
        /// It returns false only when the name was never registered. A list emptied by 정 still
        /// returns true.
        /// </summary>
        public static bool 졶(string name, object proto, bool unused = false) {
            System.Collections.Generic.List<MethodHandler> list;
            bool result;
            if (!젲졖.TryGetValue(name, out list))
            {
                result = false;
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    System.Reflection.MethodInfo methodInfo = list[i].졺졄;
                    try
                    {
                        methodInfo.Invoke(list[i].졺졓, new object[]
                        {
                            proto
                        });
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                    {
                        // The reflection wrapper is removed so the handler's own exception reaches
                        // the caller.
                        throw ex.InnerException;
                    }
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Registers static non-public Toc_ methods of every type in the calling assembly.
        /// </summary>
        public static void 젲() {
            System.Type[] types = System.Reflection.Assembly.GetCallingAssembly().GetTypes();
            foreach (System.Type type in types)
            {
                RegisterStaticHandlers(type);
            }
        }

        private static void RegisterStaticHandlers(System.Type type) {
            RegisterHandlers(type.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic), null);
        }

        public static void 졟(object target) {
            RegisterHandlers(target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), target);
        }

        /// <summary>
        /// Adds each non-obsolete method whose name starts with "Toc_" under its lower-cased name,
        /// such as Toc_login_ping under "toc_login_ping". That key must equal the message name 졶
        /// produces for the handler to be called. target is null for static methods.
        /// </summary>
        private static void RegisterHandlers(System.Reflection.MethodInfo[] methods, object target) {
            for (int i = 0; i < methods.Length; i++)
            {
                System.Reflection.MethodInfo methodInfo = methods[i];
                // The prefix check is case-sensitive.
                if (methodInfo.Name.StartsWith("Toc_"))
                {
                    bool isObsolete = false;
                    object[] customAttributes = methodInfo.GetCustomAttributes(typeof(System.ObsoleteAttribute), false);
                    for (int j = 0; j < customAttributes.Length; j++)
                    {
                        System.Attribute attribute = (System.Attribute)customAttributes[j];
                        if (attribute is System.ObsoleteAttribute)
                        {
                            isObsolete = true;
                            break;
                        }
                    }
                    if (!isObsolete)
                    {
                        string key = methodInfo.Name.ToLower();
                        if (!젲졖.ContainsKey(key))
                        {
                            젲졖[key] = new System.Collections.Generic.List<MethodHandler>();
                        }
                        System.Collections.Generic.List<MethodHandler> list = 젲졖[key];
                        bool registered = false;
                        // The same target and method pair is stored once, so registering an object
                        // twice does not double its calls.
                        for (int k = 0; k < list.Count; k++)
                        {
                            if (list[k].졺졓 == target && list[k].졺졄 == methodInfo)
                            {
                                registered = true;
                                break;
                            }
                        }
                        if (!registered)
                        {
                            젲졖[key].Add(new MethodHandler
                            {
                                졺졓 = target,
                                졺졄 = methodInfo
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every handler bound to target, going backwards so RemoveAt does not skip
        /// entries. Static handlers are kept.
        /// </summary>
        public static void 정(object target) {
            System.Reflection.MethodInfo[] methods = target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            foreach (System.Reflection.MethodInfo methodInfo in methods)
            {
                string key = methodInfo.Name.ToLower();
                if (젲졖.ContainsKey(key))
                {
                    for (int j = 젲졖[key].Count - 1; j >= 0; j--)
                    {
                        if (젲졖[key][j].졺졓 == target)
                        {
                            젲졖[key].RemoveAt(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats only when arguments are given, so messages with literal braces and no arguments
        /// still work. Lines containing the listed frequent message names are dropped.
        /// </summary>
        private static void Log(string message, params object[] args)
        {
            if (args.Length > 0)
            {
                message = string.Format(message, args);
            }
            if (message.IndexOf("login_ping") != -1 || message.IndexOf("fight_move") != -1 || message.IndexOf("fight_bunker") != -1 || message.IndexOf("fight_fire") != -1)
            {
                return;
            }
            UnityEngine.Debug.LogWarning("[net]" + message);
        }

        /// <summary>
        /// Handles a ping reply. Apart from the first reply after connecting, it compares how far
        /// the client clock and the server clock moved since the previous reply. A mismatch closes
        /// the link and drops the session.
        /// </summary>
        private static void Toc_login_ping(toc_login_ping proto)
        {
            float realtimeSinceStartup = UnityEngine.Time.realtimeSinceStartup;
            if (젲젪 != 0f && proto.server_time != 0f)
            {
                // Allowed lead: this round trip plus the previous one.
                float tolerance = realtimeSinceStartup - proto.client_time + 젲졽;
                // Example: previous ping sent at client 100 and stamped 500 by the server; this
                // one sent at 102, stamped 502.02 and received at 102.05 with a previous round
                // trip of 0.04. Then drift = 2.05 - 2.02 = 0.03, within -0.1 to 0.09 + 0.1, so it
                // passes.
                float drift = realtimeSinceStartup - 젲젺 - (proto.server_time - 젲젪);
                if (drift > tolerance + 0.1f || drift < -0.1f)
                {
                    Logger.Error("ping time error! " + drift, null);
                    Close();
                    좂();
                    젲젱 = ConnectErrorType.졺졢;
                    Driver.SendLogServer(1307, "ping time error! " + drift, new object[0]);
                }
            }
            // Clears the pending flag and stores this round trip and both stamps for the next
            // check and the next ping.
            젲젍 = false;
            젲졽 = realtimeSinceStartup - proto.client_time;
            젲젺 = proto.client_time;
            젲젪 = proto.server_time;
        }

        /// <summary>
        /// Round-trip estimate in ms. A finished probe gives its own time; an unfinished one gives
        /// the larger of the last value and the time elapsed since the ping was sent, so the value
        /// only grows while waiting. The result is stored in last.
        /// </summary>
        private static int GetPingTime(UnityEngine.Ping ping, ref int last) {
            int result;
            if (ping == null)
            {
                result = last;
            }
            else
            {
                if (ping.isDone)
                {
                    result = (last = ping.time);
                }
                else
                {
                    result = (last = System.Math.Max(last, (int)((UnityEngine.Time.realtimeSinceStartup - 젲졲) * 1000f)));
                }
            }
            return result;
        }

        /// <summary>
        /// True when 젲종 exists and its 졶() returns true, which the code treats as TCP being up.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static bool 졀() {
            return 젲종 != null && 젲종.졶();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static bool 젎() {
            return 젲젨 != null;
        }

        /// <summary>
        /// True while a session id from login is held.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static bool 졭() {
            return 젲제 >= 0;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static uint 졛() {
            return 젲졚;
        }

        /// <summary>
        /// TCP round trip in ms, capped at 480 and reported as 480 when offline; while a ping is
        /// pending it grows with the elapsed time.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static int 젮() {
            int result;
            if (젲종 != null && 젲종.졶())
            {
                if (!젲젍)
                {
                    result = (int)(젲졽 * 1000f);
                }
                else
                {
                    if ((int)(UnityEngine.Mathf.Max(젲졽, UnityEngine.Time.realtimeSinceStartup - 젲졲) * 1000f) > 480)
                    {
                        result = 480;
                    }
                    else
                    {
                        result = (int)(UnityEngine.Mathf.Max(젲졽, UnityEngine.Time.realtimeSinceStartup - 젲졲) * 1000f);
                    }
                }
            }
            else
            {
                result = 480;
            }
            return result;
        }

        /// <summary>
        /// Same estimate as 젮 without the cap, and 1000 when offline.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static int 졫() {
            int result;
            if (젲종 != null && 젲종.졶())
            {
                if (!젲젍)
                {
                    result = (int)(젲졽 * 1000f);
                }
                else
                {
                    result = (int)(UnityEngine.Mathf.Max(젲졽, UnityEngine.Time.realtimeSinceStartup - 젲졲) * 1000f);
                }
            }
            else
            {
                result = 1000;
            }
            return result;
        }

        /// <summary>
        /// Both probes are started in Update each time a ping is sent.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static int 졅() {
            return GetPingTime(젲좄, ref 젲졩);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static int 졉() {
            return GetPingTime(젲젵, ref 젲졎);
        }

        /// <summary>
        /// Sets 젲좆, the seconds Update allows a ping to wait for its reply.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static void 졶(float timeout) {
            젲좆 = timeout;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static void 졶(bool enabled) {
            if (!string.IsNullOrEmpty("http://apm.example/api/apm/APP_ID_PLACEHOLDER"))
            {
                젲좈 = enabled;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static bool 졍() {
            return 젲좈;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static ConnectErrorType 졨() {
            return 젲젱;
        }

        /// <summary>
        /// Returns true for every name, so the logging above is controlled only by 젲졠 and 젲졞.
        /// </summary>
        public static bool 졶(string name) {
            return true;
        }
    }
}
