/*
 * Splits a socket stream into frames, each a 2-byte big-endian length header followed by that many
 * body bytes, and writes frames the same way. Readable is polled repeatedly. Each call reads only
 * what Poll and Available report, so a header or body can arrive over several calls, and the bytes
 * read so far are kept in m_buffer and DataLen. Once a frame is complete, its body sits at the
 * start of Buffer until the next call overwrites it.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using Lanratix;
namespace Lanratix
{
    internal class ClientForLuva
    {
        /// <summary>
        /// Size of the length prefix. The decode loop in Readable and the encode loop in Send both
        /// rely on it.
        /// </summary>
        private const int HEAD_LEN = 2;
        /// <summary>
        /// Bytes of the current header or body received so far. Hold writes at this offset and adds
        /// each receive to it.
        /// </summary>
        protected int DataLen;
        protected Socket m_socket;

        public bool Connected
        {
            get
            {
                return m_socket.Connected;
            }
        }

        public byte[] Buffer
        {
            get
            {
                return m_buffer;
            }
        }

        /// <summary>
        /// Holds the header, then the body, always from offset 0. 65536 bytes fit the largest
        /// length a 2-byte header can state, which is 65535.
        /// </summary>
        protected byte[] m_buffer = new byte[65536];
        /// <summary>
        /// How many bytes Hold waits for: HEAD_LEN while reading a header, the decoded body length
        /// while reading a body.
        /// </summary>
        protected int m_head_len = 2;
        protected bool m_bHead = true;

        public ClientForLuva(Socket client)
        {
            this.m_socket = client;
        }

        public void Close()
        {
            // Shutdown can throw when the peer is already gone, so its error is swallowed and
            // Close still runs.
            try
            {
                if (m_socket.Connected)
                {
                    m_socket.Shutdown(SocketShutdown.Both);
                }
            }
            catch { }
            m_socket.Close();
        }

        public bool Readable(out int length)
        {
            length = 0;
            //  收包头
            if (m_bHead)
            {
                if (!Hold())
                    return false;

                // Big-endian decode: header bytes 0x01 0x2C give (1 << 8) + 44 = 300.
                int headLen = 0;

                for (int i = 0; i < HEAD_LEN; i++)
                    headLen = (headLen << 8) + (int)m_buffer[i];
                m_head_len = headLen;
                DataLen = 0;
                m_bHead = false;
            }
                // A zero-length body passes straight through, because Hold returns true when
                // nothing is left to read.
                if (!Hold())
                    return false;
                length = m_head_len;
                m_head_len = HEAD_LEN;
                DataLen = 0;
                m_bHead = true;
                return true;
        }

        public bool Send(byte[] buf)
        {
            if (!m_socket.Connected)
            {
                return false;
            }
            int iLen = buf.Length;
            var data0 = new byte[HEAD_LEN + buf.Length];
            // Writes the length high byte first. A 300-byte body gives the header 0x01, 0x2C.
            for (int i = HEAD_LEN - 1; i >= 0; i--)
            {
                data0[i] = (byte)iLen;
                iLen = iLen >> 8;
            }
            buf.CopyTo(data0, HEAD_LEN);
            try
            {
                m_socket.Send(data0);
            }
            catch (SocketException)
            {
                return false;
            }
            return true;
        }

        protected bool Hold()
        {
            int lengthLeft = m_head_len - DataLen;
            if (lengthLeft <= 0)
            {
                return true;
            }

            if (!m_socket.Connected)
            {
                return false;
            }

            // With a zero timeout, Poll returns at once, so an idle socket returns false here and
            // the caller retries later.
            if (!m_socket.Poll(0, SelectMode.SelectRead))
                return false;
            int available = m_socket.Available;
 
            // Poll reporting readable while no bytes are available means the peer closed the
            // connection.
            if (available <= 0)
            {
                //  连接断开
                m_socket.Close();
                return false;
            }

            // The receive size is capped at lengthLeft so that bytes of the next frame stay in the
            // socket.
            DataLen += m_socket.Receive(m_buffer, DataLen, Math.Min(available, lengthLeft), SocketFlags.None);

            return DataLen >= m_head_len;
        }

        public bool TellConnected(int top)
        {
            // Poll takes microseconds, so top is a timeout in milliseconds. With SelectRead, Poll
            // is also true once the peer has closed.
            return this.m_socket.Poll(top*1000,SelectMode.SelectRead);
        }
    }
}
