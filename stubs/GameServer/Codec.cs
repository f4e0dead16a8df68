// Stand-in for the game's server: writes and reads the message classes by reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// The messages put their fields on the wire in declaration order (the derived class first,
    /// the base fields such as from, msgId and sid last), as their Load and Save do; strings and
    /// arrays carry a UInt16 count, a CDict goes as a JSON string, an enum as Int32.
    /// </summary>
    public static class Codec
    {
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        public static FieldInfo[] WireFields(Type type)
        {
            FieldInfo[] result;
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out result))
                    return result;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));
                result = list.ToArray();
                s_fields[type] = result;
            }
            return result;
        }

        public static void Write(BinaryWriter bw, Type type, object value)
        {
            if (type == typeof(int)) bw.Write(value == null ? 0 : (int)value);
            else if (type == typeof(uint)) bw.Write(value == null ? 0u : (uint)value);
            else if (type == typeof(long)) bw.Write(value == null ? 0L : (long)value);
            else if (type == typeof(ulong)) bw.Write(value == null ? 0UL : (ulong)value);
            else if (type == typeof(short)) bw.Write(value == null ? (short)0 : (short)value);
            else if (type == typeof(ushort)) bw.Write(value == null ? (ushort)0 : (ushort)value);
            else if (type == typeof(byte)) bw.Write(value == null ? (byte)0 : (byte)value);
            else if (type == typeof(sbyte)) bw.Write(value == null ? (sbyte)0 : (sbyte)value);
            else if (type == typeof(bool)) bw.Write(value != null && (bool)value);
            else if (type == typeof(float)) bw.Write(value == null ? 0f : (float)value);
            else if (type == typeof(double)) bw.Write(value == null ? 0d : (double)value);
            else if (type == typeof(string)) WriteString(bw, (string)value);
            else if (type == typeof(CDict)) WriteString(bw, CJsonHelper.Save(value ?? new CDict()));
            else if (type.IsEnum) bw.Write(Convert.ToInt32(value));
            else if (type.IsArray)
            {
                Array array = (Array)value ?? Array.CreateInstance(type.GetElementType(), 0);
                bw.Write((ushort)array.Length);
                foreach (object item in array)
                    Write(bw, type.GetElementType(), item);
            }
            else
            {
                if (value == null)
                    value = Activator.CreateInstance(type);
                foreach (FieldInfo f in WireFields(type))
                    Write(bw, f.FieldType, f.GetValue(value));
            }
        }

        public static object Read(BinaryReader br, Type type)
        {
            if (type == typeof(int)) return br.ReadInt32();
            if (type == typeof(uint)) return br.ReadUInt32();
            if (type == typeof(long)) return br.ReadInt64();
            if (type == typeof(ulong)) return br.ReadUInt64();
            if (type == typeof(short)) return br.ReadInt16();
            if (type == typeof(ushort)) return br.ReadUInt16();
            if (type == typeof(byte)) return br.ReadByte();
            if (type == typeof(sbyte)) return br.ReadSByte();
            if (type == typeof(bool)) return br.ReadBoolean();
            if (type == typeof(float)) return br.ReadSingle();
            if (type == typeof(double)) return br.ReadDouble();
            if (type == typeof(string)) return ReadString(br);
            if (type == typeof(CDict)) return CJsonHelper.Load(ReadString(br)) as CDict;
            if (type.IsEnum) return Enum.ToObject(type, br.ReadInt32());
            if (type.IsArray)
            {
                int n = br.ReadUInt16();
                Array array = Array.CreateInstance(type.GetElementType(), n);
                for (int i = 0; i < n; i++)
                    array.SetValue(Read(br, type.GetElementType()), i);
                return array;
            }
            object obj = Activator.CreateInstance(type);
            foreach (FieldInfo f in WireFields(type))
                f.SetValue(obj, Read(br, f.FieldType));
            return obj;
        }

        static void WriteString(BinaryWriter bw, string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s ?? "");
            bw.Write((ushort)bytes.Length);
            bw.Write(bytes);
        }

        static string ReadString(BinaryReader br)
        {
            int n = br.ReadUInt16();
            return Encoding.UTF8.GetString(br.ReadBytes(n));
        }

        /// <summary>
        /// The body of a reply, checked against the reply's own Load: a message whose Load reads
        /// another layout is reported, so it can get a writer of its own.
        /// </summary>
        public static byte[] Encode(toc_base msg)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            Write(bw, msg.GetType(), msg);
            bw.Flush();
            byte[] body = ms.ToArray();
            toc_base check = (toc_base)Activator.CreateInstance(msg.GetType());
            MemoryStream rs = new MemoryStream(body);
            try
            {
                check.Load(new BinaryReader(rs));
                if (rs.Position != rs.Length)
                    Console.Error.WriteLine("[server] {0}: Load left {1} of {2} bytes", msg.Name, rs.Length - rs.Position, rs.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[server] {0}: Load failed on the written bytes: {1}", msg.Name, e.Message);
            }
            return body;
        }

        /// <summary>
        /// A reply as the client's packet holds it: Int32 message id, then the message.
        /// </summary>
        public static byte[] Packet(toc_base msg)
        {
            byte[] body = Encode(msg);
            byte[] packet = new byte[4 + body.Length];
            BitConverter.GetBytes(msg.Id).CopyTo(packet, 0);
            body.CopyTo(packet, 4);
            return packet;
        }

        /// <summary>
        /// A TCP frame as the client's 점 reads it (TryReceive): Int32 length, then the UInt32 checksum of
        /// the packet and the packet, masked with the direction's sequence number.
        /// </summary>
        public static byte[] Seal(byte[] packet, uint seed)
        {
            byte[] frame = new byte[8 + packet.Length];
            BitConverter.GetBytes(4 + packet.Length).CopyTo(frame, 0);
            packet.CopyTo(frame, 8);
            BitConverter.GetBytes(Checksum(frame, 8, frame.Length)).CopyTo(frame, 4);
            Mask(frame, seed, 4, frame.Length - 4);
            return frame;
        }

        /// <summary>
        /// The packet of a frame as the client's 점 sends it (SendRaw), its length taken off; null when its
        /// checksum fails.
        /// </summary>
        public static byte[] Open(byte[] data, uint seed)
        {
            Mask(data, seed, 0, data.Length);
            if (data.Length < 4 || BitConverter.ToUInt32(data, 0) != Checksum(data, 4, data.Length))
            {
                Console.Error.WriteLine("[server] bad checksum");
                return null;
            }
            byte[] packet = new byte[data.Length - 4];
            Array.Copy(data, 4, packet, 0, packet.Length);
            return packet;
        }

        /// <summary>
        /// 점's XorCipher: each byte xors the next byte of the seed's key in turn.
        /// </summary>
        public static void Mask(byte[] data, uint seed, int offset, int count)
        {
            uint key = seed * 2882356121u ^ 305419896u;
            for (int i = 0; i < count; i++)
                data[offset + i] ^= (byte)(key >> 8 * (i & 3));
        }

        /// <summary>
        /// 점's Checksum of data[start..end).
        /// </summary>
        public static uint Checksum(byte[] data, int start, int end)
        {
            uint a = 1u, b = 0u;
            for (int i = start; i < end; i++)
            {
                a = (a + data[i]) % 65521u;
                b = (b + a) % 65521u;
            }
            return (b << 16) + a;
        }
    }
}
