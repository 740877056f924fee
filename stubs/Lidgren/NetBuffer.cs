// Stand-in for the UDP networking library Lidgren.Network: its message buffers, byte-aligned (strings are a 4-byte length and UTF-8).
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Lidgren.Network
{
    public class NetBuffer
    {
        protected readonly MemoryStream _stream;

        protected NetBuffer(byte[] data)
        {
            _stream = data == null ? new MemoryStream() : new MemoryStream(data, 0, data.Length, false, true);
        }

        public byte[] Data
        {
            // Gives a new copy trimmed to the written length, unlike Lidgren, which hands back its
            // own backing array, which is shared and can be longer than LengthBytes.
            get { return _stream.ToArray(); }
        }

        public int LengthBytes
        {
            get { return (int)_stream.Length; }
        }

        public int PositionInBytes
        {
            get { return (int)_stream.Position; }
        }

        public void Write(byte source)
        {
            _stream.WriteByte(source);
        }

        public void Write(byte[] source)
        {
            _stream.Write(source, 0, source.Length);
        }

        public void Write(int source)
        {
            Write(BitConverter.GetBytes(source));
        }

        public void Write(long source)
        {
            Write(BitConverter.GetBytes(source));
        }

        public void Write(string source)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(source ?? string.Empty);
            Write(bytes.Length);
            Write(bytes);
        }

        public byte ReadByte()
        {
            int value = _stream.ReadByte();
            if (value < 0)
                throw new NetException("Read past the end of the message.");
            return (byte)value;
        }

        public byte[] ReadBytes(int numberOfBytes)
        {
            if (numberOfBytes < 0 || _stream.Position + numberOfBytes > _stream.Length)
                throw new NetException("Read past the end of the message.");
            byte[] result = new byte[numberOfBytes];
            _stream.Read(result, 0, numberOfBytes);
            return result;
        }

        public int ReadInt32()
        {
            return BitConverter.ToInt32(ReadBytes(4), 0);
        }

        public long ReadInt64()
        {
            return BitConverter.ToInt64(ReadBytes(8), 0);
        }

        public string ReadString()
        {
            if (_stream.Position + 4 > _stream.Length)
                return string.Empty;
            return Encoding.UTF8.GetString(ReadBytes(ReadInt32()));
        }

        /// <summary>
        /// Messages here are byte-aligned, so there are no pad bits to skip.
        /// </summary>
        public void SkipPadBits()
        {
        }
    }

    public class NetOutgoingMessage : NetBuffer
    {
        internal NetOutgoingMessage() : base(null)
        {
        }
    }

    public class NetIncomingMessage : NetBuffer
    {
        public NetIncomingMessageType MessageType { get; internal set; }
        public NetConnection SenderConnection { get; internal set; }
        public IPEndPoint SenderEndPoint { get; internal set; }

        internal NetIncomingMessage(NetIncomingMessageType type, byte[] data) : base(data ?? new byte[0])
        {
            MessageType = type;
        }

        public override string ToString()
        {
            return "[NetIncomingMessage " + MessageType + " " + LengthBytes + " bytes]";
        }
    }
}
