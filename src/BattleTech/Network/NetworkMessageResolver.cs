/*
 * Converts network messages to and from a framed byte layout: two bytes of message type, one
 * modifier byte, then the serialized body. Initialize binds each message type to the class used to
 * rebuild it, and only bound types can be read back. SerializeMessage gzip-compresses bodies
 * larger than 4096 bytes and records that in the modifier byte. DeserializeMessage reads the
 * header, decompresses when the modifier says so, and deserializes the rest as the bound class.
 * When test tools and traffic debug logging are both enabled, each received message is also logged
 * with its size and a stack trace.
 */
using BattleTech.Network.Models.Messages;
using BattleTech.Network.Models.Messages.Responses;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace BattleTech.Network
{
    public class NetworkMessageResolver
    {
        private static readonly ILog logger = Logger.GetLogger("Network.Core");
        private static readonly ILog trafficLogger = Logger.GetLogger("Network.Traffic");

        private readonly Dictionary<NetworkMessageType, Type> _networkMessageMappings = new Dictionary<NetworkMessageType, Type>();

        /// <summary>
        /// Must run before any message is deserialized, and only once, since binding an already
        /// bound type makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void Initialize()
        {
            RegisterMessage<ChatNetworkMessage>(NetworkMessageType.Chat);
            RegisterMessage<GameCommandNetworkMessage>(NetworkMessageType.GameCommand);
            RegisterMessage<GameContractNetworkMessage>(NetworkMessageType.GameContract);
            RegisterMessage<JoinGameNetworkMessage>(NetworkMessageType.Join);
            RegisterMessage<NetMessageCenterMessage>(NetworkMessageType.MessageCenterMessage);
            RegisterMessage<NetSynchronizeMessageRequestNetworkMessage>(NetworkMessageType.NetSynchronizeMessageRequest);
            RegisterMessage<StatsCompareNetworkMessage>(NetworkMessageType.StatsCompareMessage);
            RegisterMessage<NetworkResponseMessage>(NetworkMessageType.Response);
            RegisterMessage<LeaveGameNetworkMessage>(NetworkMessageType.Leave);
        }

        public NetworkMessageResolver RegisterMessage<TMessage>(NetworkMessageType messageType)
            where TMessage : NetworkMessage
        {
            // Returning this lets registrations be chained.
            _networkMessageMappings.Add(messageType, typeof(TMessage));

            return this;
        }

        public NetworkMessage DeserializeMessage(byte[] socketData)
        {
            // Three bytes is the smallest valid frame: the header alone with an empty body.
            if (socketData == null || socketData.Length < 3)
            {
                logger.LogError("Received message to deserialize that had no data! CRITICAL!!!");
                return null;
            }

            // BitConverter uses the machine's byte order, as SerializeMessage does, so both ends
            // must share endianness. Example: on a little-endian machine, bytes 05 00 read as type
            // 5.
            NetworkMessageType messageType = (NetworkMessageType)BitConverter.ToUInt16(socketData.Take(2).ToArray(), 0);
            NetworkMessageModifier messageModifier = (NetworkMessageModifier)socketData.Skip(2).First();

            // Checked before decompressing, so an unbound type is rejected without that work.
            if (!_networkMessageMappings.ContainsKey(messageType))
            {
                logger.LogError("Network Message Resolver lacks binding for Message of Type: " + messageType);
                return null;
            }

            byte[] messageData = socketData.Skip(3).ToArray();

            if (messageModifier != NetworkMessageModifier.Uncompressed)
            {
                if (messageModifier == NetworkMessageModifier.GZipCompressed)
                {
                    messageData = Decompress(messageData);
                }
                else
                {
                    // Any modifier other than these two throws here, unlike the earlier checks,
                    // which return null.
                    throw new NotImplementedException("There is currently no support for " + messageModifier);
                }
            }

            // The as-cast turns any result that is not a NetworkMessage into null, which also
            // skips the logging below.
            var message = Serializer.Deserialize(messageData, _networkMessageMappings[messageType], SerializationTarget.All, TargetMaskOperation.HAS_ANY) as NetworkMessage;
            if (DebugBridge.TestToolsEnabled && trafficLogger.IsDebugEnabled && message != null)
            {
                string outputMsg;
                var contractMsg = message as GameContractNetworkMessage;
                var commandMsg = message as GameCommandNetworkMessage;

                // Measured on the body after decompression. Example: 2048 bytes logs as 2kb.
                var sizeKB = messageData.Length / 1024F;

                if (contractMsg != null)
                {
                    outputMsg = $"Received Network Message ({message.MessageType}) from PlayerID '{message.PlayerID}' for " +
                        $"{sizeKB}kb ({messageData.Length} bytes). Contract type: {contractMsg.ContractType}. " +
                        $"Settings Output: {(contractMsg.Settings != null ? JsonConvert.SerializeObject(contractMsg.Settings) : "No settings available")}";
                }
                else if (commandMsg != null)
                {
                    outputMsg = $"Received Network Message ({message.MessageType}) from PlayerID '{message.PlayerID}' for " +
                        $"{sizeKB}kb ({messageData.Length} bytes). Command type: {commandMsg.CommandRequest}";
                }
                else
                {
                    outputMsg = $"Received Network Message ({message.MessageType}) from PlayerID '{message.PlayerID}' for " +
                        $"{sizeKB}kb ({ messageData.Length} bytes).";
                }

                // The stack trace shows the call path that led into this deserialization.
                outputMsg += Environment.NewLine + "Stacktrace: " + Environment.StackTrace;

                trafficLogger.LogDebug(outputMsg);
            }

            return message;
        }

        public NetworkMessage DeserializeMessage(SocketMessage message)
        {
            return DeserializeMessage(message.Payload);
        }

        public byte[] SerializeMessage<TMessage>(TMessage message)
            where TMessage : NetworkMessage
        {
            List<byte> messageBuffer = new List<byte>();
            // Bytes are appended in the order DeserializeMessage reads them: type, modifier, then
            // body.
            byte[] messageData = Serializer.Serialize(message, SerializationTarget.All, TargetMaskOperation.HAS_ANY);

            // The ushort cast yields exactly the two bytes the reader takes for the type.
            messageBuffer.AddRange(BitConverter.GetBytes((ushort)message.MessageType));

            // Example: a 5000-byte body is compressed and marked GZipCompressed, while a body of
            // exactly 4096 bytes is sent uncompressed.
            if (messageData.Length > 4096)
            {
                messageData = Compress(messageData);
                messageBuffer.Add((byte)NetworkMessageModifier.GZipCompressed);
            }
            else
            {
                messageBuffer.Add((byte)NetworkMessageModifier.Uncompressed);
            }

            trafficLogger.LogDebug($"Serialized Message For {messageBuffer.Count / 1024F}kb ({messageBuffer.Count} bytes)");

            messageBuffer.AddRange(messageData);

            return messageBuffer.ToArray();
        }

        private static byte[] Compress(byte[] data)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var compressionStream = new GZipStream(memoryStream, CompressionMode.Compress))
                {
                    compressionStream.Write(data, 0, data.Length);
                    // Closing the gzip stream flushes its remaining data into the memory stream;
                    // ToArray still works after the memory stream is closed with it.
                    compressionStream.Close();

                    return memoryStream.ToArray();
                }
            }
        }

        private static byte[] Decompress(byte[] data)
        {
            using (var memoryStream = new MemoryStream(data))
            {
                using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    using (var stream = new MemoryStream())
                    {
                        // The whole decompressed body is held in memory at once.
                        gZipStream.CopyTo(stream);
                        return stream.ToArray();
                    }
                }
            }
        }
    }
}
