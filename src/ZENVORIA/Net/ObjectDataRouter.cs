using System;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Util;
using ZENVORIA.Pooling;
using ZENVORIA.Math;

namespace ZENVORIA.Net
{
    /// <summary>
    /// This class takes a blob of bytes with an extra 'value'
    /// appended at the end and routes that blob of data
    /// to the proper receiver.
    /// 
    /// The intended usage is:
    ///     objectDataRouter.Register(roomPackage.RoomRuntimeID | ((uint)roomPackage.RoomData.Length<<8), this);
    /// When registering a receiver.
    /// </summary>
    public class ObjectDataRouter
    {
        private Dictionary<ulong, ObjectDataReceiver> valueToReceiver;
        private Dictionary<ObjectDataReceiver, ulong> receiverToValue;

        private static ObjectDataRouter singleton;

        public static ObjectDataRouter Singleton
        {
            get
            {
                // Created on first access with room for 512 receivers.
                if (singleton == null)
                    singleton = new ObjectDataRouter (512);
                return singleton;
            }
        }

        /// <summary>
        /// This must be set if you intend to use the
        /// GetRoutedBuffer  method.
        /// </summary>
        public int ReservedHeaderSize;

        SerializationStream getStream;

        private Dictionary<uint, List<SerializationStream>> deferred = new Dictionary<uint, List<SerializationStream>> ();

        private ObjectDataRouter(int prealloc = 512)
        {
            if (prealloc <= 0)
            {
                throw new ArgumentException ("invalid prealloc");
            }
            valueToReceiver = new Dictionary<ulong, ObjectDataReceiver>(prealloc);
            receiverToValue = new Dictionary<ObjectDataReceiver, ulong>(prealloc);
        }

        public void Register(uint value, ObjectDataReceiver receiver)
        {
            if (receiver == null)
            {
                throw new ArgumentException ("receiver == null");
            }

            uint typeHash = FNV.HashFNV1a (receiver.GetType ().ToString ());
            // High 32 bits hold the caller's value and low 32 bits a hash of the receiver's type
            // name, so one value can route to several receiver types; value 7 with type hash H
            // gives (7 << 32) | H.
            ulong routerValue = (((ulong)value) << 32) | typeHash;

            ulong oldValue;
            ObjectDataReceiver oldReceiver;
            if (receiverToValue.TryGetValue (receiver, out oldValue) && oldValue != routerValue
                && valueToReceiver.TryGetValue (oldValue, out oldReceiver) && oldReceiver == receiver)
            {
                valueToReceiver.Remove (oldValue);
            }

            // A later registration under the same key replaces the earlier receiver for lookup.
            valueToReceiver[routerValue] = receiver;
            receiverToValue[receiver] = routerValue;
        }

        public void Unregister(ObjectDataReceiver receiver)
        {
            if (receiver == null)
                return;

            ulong routerValue = 0;
            if (receiverToValue.TryGetValue (receiver, out routerValue))
            {
                ObjectDataReceiver current;
                if (valueToReceiver.TryGetValue (routerValue, out current) && current == receiver)
                    valueToReceiver.Remove (routerValue);
                receiverToValue.Remove (receiver);
            }
        }

        public ObjectDataReceiver GetReceiver(SerializationStream stream)
        {
            ObjectDataReceiver receiver = null;

            ulong pattern = stream.GetULong ();
            // Only peeks: the stream is rewound and left at the pattern.
            stream.offset -= Serialization.STORAGE_SPACE_ULONG;

            valueToReceiver.TryGetValue (pattern, out receiver);
            return receiver;
        }

        public void Route(SerializationStream stream, bool deferrable)
        {
            // The receiver is looked up before the deferral check; with no match and no deferral
            // the data is dropped.
            ObjectDataReceiver receiver = GetReceiver (stream);

            // Deferral is keyed on the registered value alone, so it holds data for every receiver
            // type sharing that value. This read also moves the stream past the pattern, which is
            // where Receive starts reading.
            uint routerValue = (uint)(stream.GetULong() >> 32);

            List<SerializationStream> deferStreams = null;
            if (deferrable && deferred.TryGetValue (routerValue, out deferStreams))
            {
                // buffer this packet up until later

                // Important - set the stream back to the beginning.
                // Receive() methods assume a stream with this value as zero,
                // and will advance past it.
                stream.offset -= Serialization.STORAGE_SPACE_ULONG;

                // Copy buffer so it gets preserved
                SerializationStream streamCopy = new SerializationStream (stream);
                deferStreams.Add (streamCopy);
            }
            else
            {
                // Send to receiver right away
                if (receiver != null)
                    receiver.Receive (stream);
            }
        }

        /// <summary>
        /// Gets a SerializationStream, patterned and routed to the provided receiver.
        /// It should be created with a length that is the received intended to be sent,
        /// and using the returned stream's 'length' to know when sending is complete.
        /// 
        /// WARNING: Not thread safe! Do not use this from multiple threads.
        /// </summary>
        public SerializationStream GetRoutedBuffer(ObjectDataReceiver receiver, int size)
        {
            if (size <= 0)
            {
                throw new ArgumentException ("invalid size");
            }

            ulong routerValue = 0;
            if (!receiverToValue.TryGetValue (receiver, out routerValue))
            {
                // An unregistered receiver gets null rather than a stream.
                return null;
            }

            // Room for the reserved header in front and the router value before the payload; size
            // 100 with ReservedHeaderSize 4 requests 104 plus the ulong storage space.
            size += ReservedHeaderSize + Serialization.STORAGE_SPACE_ULONG;
            byte[] buffer = BytePool.Singleton.GetByteArray ((uint)size);
            int offset = ReservedHeaderSize;

            // Every call reuses this one stream object, so a returned stream is valid only until
            // the next GetRoutedBuffer.
            if (getStream == null)
            {
                getStream = new SerializationStream (buffer, offset, size);
            }
            else
            {
                getStream.SetBuffer (buffer, offset, size);
            }
            getStream.PutULong (routerValue);
            return getStream;
        }

        public void PutRoutedBuffer(SerializationStream stream)
        {
            // The whole byte array goes back to BytePool; the stream must not be used afterwards.
            BytePool.Singleton.PutByteArray (stream.bytes);
        }

        public ulong GetFullRouterValue(ObjectDataReceiver receiver)
        {
            ulong pipeValue = 0;
            // Stays 0 when the receiver is not registered.
            receiverToValue.TryGetValue (receiver, out pipeValue);
            return pipeValue;
        }

        /// <summary>
        /// Search for a receiver by its full router value.
        /// </summary>
        public ObjectDataReceiver GetReceiver(ulong value)
        {
            ObjectDataReceiver receiver = null;
            valueToReceiver.TryGetValue (value, out receiver);
            return receiver;
        }

        #region Deferred routing
        public void DeferRouting(uint value)
        {
            // A second call keeps the existing queue instead of discarding what it holds.
            if (deferred.ContainsKey (value))
            {
                return;
            }

            List<SerializationStream> streams = new List<SerializationStream> ();
            deferred[value] = streams;
        }

        public void ReplayDeferred(uint value)
        {
            List<SerializationStream> streams = null;
            if (deferred.TryGetValue (value, out streams))
            {
                // Removed before replaying so data arriving later routes straight through; replay
                // passes deferrable false, so nothing is queued again, and streams go out in
                // arrival order.
                deferred.Remove (value);

                for (int i = 0; i < streams.Count; ++i)
                {
                    Route (streams[i], false);
                }
            }
        }

        public void ClearDeferred(uint value)
        {
            deferred.Remove (value);
        }

        public void ClearDeferred()
        {
            deferred.Clear ();
        }
        #endregion
    }
}
