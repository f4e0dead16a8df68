using System;
using System.Net.Sockets;

namespace 졶
{
    /// <summary>
    /// The TCP link of 점: sends and receives whole packets, each framed by its length (4 bytes,
    /// little endian) ahead of the bytes. Reading never blocks: 졶(out length) gives the next
    /// packet once all of it has arrived, and 졟() holds it.
    /// </summary>
    internal class 젛
    {
        private Socket m_socket;
        private byte[] m_recv = new byte[65536];
        private int m_recvCount;
        private byte[] m_packet = new byte[65536];

        public 젛(Socket socket)
        {
            m_socket = socket;
        }

        /// <summary>
        /// Whether the link is still open (a readable socket with nothing to read was closed by the server).
        /// </summary>
        public bool 졶()
        {
            if (m_socket == null || !m_socket.Connected)
            {
                return false;
            }
            try
            {
                return !(m_socket.Poll(0, SelectMode.SelectRead) && m_socket.Available == 0 && m_recvCount < 4);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Waits up to timeout milliseconds for data to arrive.
        /// </summary>
        public bool 졶(int timeout)
        {
            try
            {
                return m_socket != null && (m_recvCount > 0 || m_socket.Poll(timeout * 1000, SelectMode.SelectRead) && m_socket.Available > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the next whole packet into 졟(); false while none has fully arrived.
        /// </summary>
        public bool 졶(out int length)
        {
            length = 0;
            if (m_socket == null)
            {
                return false;
            }
            try
            {
                int available = m_socket.Available;
                if (available > 0)
                {
                    if (m_recvCount + available > m_recv.Length)
                    {
                        Array.Resize(ref m_recv, m_recvCount + available);
                    }
                    m_recvCount += m_socket.Receive(m_recv, m_recvCount, available, SocketFlags.None);
                }
            }
            catch (Exception)
            {
                return false;
            }
            if (m_recvCount < 4)
            {
                return false;
            }
            int size = BitConverter.ToInt32(m_recv, 0);
            if (m_recvCount < 4 + size)
            {
                return false;
            }
            if (m_packet.Length < size)
            {
                m_packet = new byte[size];
            }
            Buffer.BlockCopy(m_recv, 4, m_packet, 0, size);
            m_recvCount -= 4 + size;
            Buffer.BlockCopy(m_recv, 4 + size, m_recv, 0, m_recvCount);
            length = size;
            return true;
        }

        public byte[] 졟()
        {
            return m_packet;
        }

        public bool Send(byte[] data)
        {
            try
            {
                m_socket.Send(BitConverter.GetBytes(data.Length));
                m_socket.Send(data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Close()
        {
            if (m_socket != null)
            {
                m_socket.Close();
                m_socket = null;
            }
        }
    }
}
