/*
 * Turns an object of type T into a self-describing byte block and back, using the BattleTech
 * serializer with separate passes for the metadata and for the rest of the target. A block holds a
 * four-byte signature, a version int, MD5 hashes of T's type name, of the metadata and of the
 * target data, then the metadata array, the target mask and the target array; both arrays are
 * gzip-compressed when not empty. ToBlockBytes does serialization, compression and layout in one
 * call. AheadOfTimeSerialize followed by FinishAheadOfTimeSerialize splits the serializer pass
 * from the compression and layout. Derived readers share the stream and the signature, version,
 * type and hash checks.
 */
using BattleTech.Serialization;
using System;
using System.IO;
using Ionic.Zlib;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using BattleTech.Data;

namespace BattleTech.Save.Core
{
    public class SaveBlock<T> where T : class
    {
        protected const bool COMPRESS_SAVE_DATA = true;
        protected const int CURRENT_VERSION = 1;
        protected const byte BLOCK_SIGNATURE_BYTE_0 = (byte)'b';
        protected const byte BLOCK_SIGNATURE_BYTE_1 = (byte)'s';
        protected const byte BLOCK_SIGNATURE_BYTE_2 = (byte)'t';
        protected const byte BLOCK_SIGNATURE_BYTE_3 = (byte)'b';
        protected const int BLOCK_SIGNATURE_LENGTH = 4;

        /// <summary>
        /// Shared by every read and write in the instance, and each method resets it with SetBuffer
        /// before use, so calls on one instance interfere if they run at the same time.
        /// </summary>
        protected ZENVORIA.Util.SerializationStream serializationStream = new ZENVORIA.Util.SerializationStream(null, 0, 0);

        protected SerializationTarget target;
        protected int version = -1;

        /// <summary>
        /// Skips the signature and the version int to reach the type hash array, so ProcessType
        /// works from a fixed offset whatever the stream position.
        /// </summary>
        int TypeHashOffset { get { return 4 + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; } }

        /// <summary>
        /// Must match what _ToBlockBytes writes, field for field; the buffer is allocated at
        /// exactly this size, so adding a field to one but not the other breaks the block.
        /// </summary>
        int GetFinalBlockLength(byte[] metaDataBytes, byte[] targetBytes)
        {
            return
                //signature
                4 +
                //version
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                //type
                ZENVORIA.Util.Serialization.StorageSpaceByteArray(16) +
                //metadata hash
                ZENVORIA.Util.Serialization.StorageSpaceByteArray(16) +
                //targethash
                ZENVORIA.Util.Serialization.StorageSpaceByteArray(16) +
                //metadata array
                ZENVORIA.Util.Serialization.StorageSpaceByteArray(metaDataBytes) +
                //targetMask
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                //target
                ZENVORIA.Util.Serialization.StorageSpaceByteArray(targetBytes);
        }

        /// <summary>
        /// target selects which serialized parts the block writes and must find when it is read
        /// back; it is fixed for the instance.
        /// </summary>
        public SaveBlock(SerializationTarget target)
        {
            this.target = target;
        }

        /// <summary>
        /// Serializes with compression already on, so _ToBlockBytes is told not to compress again.
        /// </summary>
        public byte[] ToBlockBytes(T data)
        {
            CheckSerializerForContract();

            byte[] metaDataBytes = null;
            byte[] targetBytes = null;
            Serialize(data, target, TargetMaskOperation.HAS_ANY, true,
                out metaDataBytes, out targetBytes);

            return _ToBlockBytes(metaDataBytes, targetBytes, false);
        }

        /// <summary>
        /// Second half of AheadOfTimeSerialize. It takes that method's uncompressed output and
        /// compresses each non-empty array, as the normal save path does, before building the block.
        /// </summary>
        public byte[] FinishAheadOfTimeSerialize(byte[] metaDataBytes, byte[] targetBytes)
        {
            return _ToBlockBytes(metaDataBytes, targetBytes, true);
        }

        /// <summary>
        /// Hashes are taken of the arrays as stored, after compression, so readers can verify them
        /// before decompressing.
        /// </summary>
        byte[] _ToBlockBytes(byte[] metaDataBytes, byte[] targetBytes, bool needsCompression)
        {
            if (needsCompression)
            {
                if (metaDataBytes != null && metaDataBytes.Length > 0)
                    metaDataBytes = CompressBytes(metaDataBytes);
                if (targetBytes != null && targetBytes.Length > 0)
                    targetBytes = CompressBytes(targetBytes);
            }

            // The type hash comes from the current T, so only a SaveBlock of the same type accepts
            // the block when reading.
            byte[] typeHash = CryptoUtil.GetMD5Hash(GetTypeString());
            byte[] metaDataHash = CryptoUtil.GetMD5Hash(metaDataBytes);
            byte[] targetHash = CryptoUtil.GetMD5Hash(targetBytes);
            int blockLength = GetFinalBlockLength(metaDataBytes, targetBytes);
            byte[] block = new byte[blockLength];

            //write signature
            block[0] = BLOCK_SIGNATURE_BYTE_0;
            block[1] = BLOCK_SIGNATURE_BYTE_1;
            block[2] = BLOCK_SIGNATURE_BYTE_2;
            block[3] = BLOCK_SIGNATURE_BYTE_3;

            try
            {
                // The stream covers the block after the four signature bytes written by hand
                // above.
                serializationStream.SetBuffer(block, BLOCK_SIGNATURE_LENGTH, blockLength - BLOCK_SIGNATURE_LENGTH);
                serializationStream.PutInt(CURRENT_VERSION);
                serializationStream.PutByteArray(typeHash);
                serializationStream.PutByteArray(metaDataHash);
                serializationStream.PutByteArray(targetHash);
                serializationStream.PutByteArray(metaDataBytes);
                serializationStream.PutInt((int)target);
                serializationStream.PutByteArray(targetBytes);
            }
            catch (ZENVORIA.Util.SerializationException ex)
            {
                // Stream write failures become INTERNAL_ERROR, because the buffer was sized for
                // exactly this data.
                throw new SaveBlockException(SaveBlockError.INTERNAL_ERROR, "Failed writing data to SerializationStream.", ex);
            }

            return block;
        }

        /// <summary>
        /// Runs only the serializer, with compression off; passing both outputs to
        /// FinishAheadOfTimeSerialize gives the same block ToBlockBytes would produce.
        /// </summary>
        public void AheadOfTimeSerialize(T data, out byte[] metaDataBytes, out byte[] targetBytes)
        {
            CheckSerializerForContract();
            Serialize(data, target, TargetMaskOperation.HAS_ANY, false, out metaDataBytes, out targetBytes);
        }

        public T GetSaveData(byte[] blockBytes)
        {
            T block = null;
            try
            {
                ProcessFileSignature(blockBytes);
                ProcessType(blockBytes);

                byte[] desiredTypeHash = serializationStream.GetByteArray();
                byte[] desiredTargetHash = serializationStream.GetByteArray();
                byte[] desiredMetaDataBytes = serializationStream.GetByteArray();

                byte[] metaDataHash = CryptoUtil.GetMD5Hash(desiredMetaDataBytes);
                if (!CompareHash(desiredTypeHash, metaDataHash))
                    throw new SaveBlockException(SaveBlockError.CORRUPT_FILE, "Invalid MetaData hash.");

                block = Deserialize(desiredMetaDataBytes, SerializationTarget.MetaData, TargetMaskOperation.HAS_ANY, default(T), true);
                // A target of MetaData alone stops after the metadata; otherwise the saved target
                // mask and the target array follow.
                if (target != SerializationTarget.MetaData)
                {
                    //deserialize target that is expected
                    int desiredTargetInt = (int)target;
                    int includedTargetInt = serializationStream.GetInt();
                    //File was saved with different target
                    if ((includedTargetInt & desiredTargetInt) != desiredTargetInt)
                    {
                        throw new SaveBlockException(SaveBlockError.NO_DATA_FOR_TARGET,
                            string.Format("Block was serialized with target {0}. Tried deserializing it with target {1}", includedTargetInt, target));
                    }

                    byte[] desiredTargetBytes = serializationStream.GetByteArray();
                    byte[] actualTargetHash = CryptoUtil.GetMD5Hash(desiredTargetBytes);
                    if (!CompareHash(desiredTargetHash, actualTargetHash))
                        throw new SaveBlockException(SaveBlockError.CORRUPT_FILE, "Bad target hash.");

                    // The MetaData bit is cleared because the metadata was already read, and the
                    // existing block is passed in so the target fields fill the same object.
                    var desiredTarget = ~SerializationTarget.MetaData & target;
                    block = Deserialize(desiredTargetBytes, desiredTarget, TargetMaskOperation.HAS_ANY, block, true);
                }
            }
            catch (ZENVORIA.Util.SerializationException ex)
            {
                // Serializer failures arrive as INTERNAL_ERROR from Deserialize; only stream read
                // errors are reported here as a corrupt file.
                throw new SaveBlockException(SaveBlockError.CORRUPT_FILE, "GetBlock failed reading from SerializationStream.", ex);
            }

            return block;
        }

        /// <summary>
        /// A missing contract is reported as INVALID_OPERATION; any other exception from the check
        /// itself becomes INTERNAL_ERROR.
        /// </summary>
        void CheckSerializerForContract()
        {
            try
            {
                if (!Serializer.HasContract<T>())
                    throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, string.Format("Type T {0} has no serialization contract", typeof(T)));
            }
            catch (Exception ex)
            {
                if (ex is SaveBlockException)
                    throw ex;
                throw new SaveBlockException(SaveBlockError.INTERNAL_ERROR, "Unable to check for contract.", ex);
            }
        }

        void Serialize(T block, SerializationTarget target, TargetMaskOperation targetMaskOperation, bool compress,
            out byte[] metaDataBytes, out byte[] targetBytes)
        {
            // The first pass uses only the MetaData target and the second uses the requested
            // target without that bit, giving the two arrays the block stores.
            var serializeTarget = ~SerializationTarget.MetaData & target;
            byte[] metaData = Serialize(block, SerializationTarget.MetaData, TargetMaskOperation.HAS_ANY, compress);
            byte[] serializeTargetBytes = Serialize(block, serializeTarget, TargetMaskOperation.HAS_ANY, compress);
            metaDataBytes = metaData;
            targetBytes = serializeTargetBytes;
        }

        byte[] Serialize(T block, SerializationTarget target, TargetMaskOperation targetMaskOperation, bool compress = false)
        {
            byte[] bytes = null;
            try
            {
                bytes = Serializer.Serialize(block, target, targetMaskOperation);
            }
            catch (Exception ex)
            {
                throw new SaveBlockException(SaveBlockError.INTERNAL_ERROR,
                    string.Format("BattleTech.Serialzier failed with type {0} serializing target {1}", typeof(T), target), ex);
            }

            if (!compress)
                return bytes;

            // Null or empty output is returned unchanged, so an empty part stays empty and never
            // goes through gzip.
            if (bytes == null || bytes.Length == 0)
                return bytes;

            bytes = CompressBytes(bytes);
            return bytes;
        }

        byte[] CompressBytes(byte[] bytes)
        {
            try
            {
                // The initial capacity is only the input length; the stream grows if the
                // compressed data is larger.
                using (MemoryStream memoryStream = new MemoryStream(bytes.Length))
                {
                    // leaveOpen is true so the memory stream survives disposing the gzip stream,
                    // which writes the last compressed bytes; the buffer is read only after that.
                    using (GZipStream gZipOutputStream = new GZipStream(memoryStream, CompressionMode.Compress, CompressionLevel.BestCompression, true))
                    {
                        gZipOutputStream.Write(bytes, 0, bytes.Length);
                    }
                    // GetBuffer returns the whole backing array, which can be longer than the
                    // data, so only Length bytes are copied out.
                    byte[] buffer = memoryStream.GetBuffer();
                    bytes = new byte[memoryStream.Length];
                    Buffer.BlockCopy(buffer, 0, bytes, 0, bytes.Length);

                    if (bytes == null || bytes.Length < 1) throw new Exception("no bytes after compression");
                }
            }
            catch (Exception ex)
            {
                throw new SaveBlockException(SaveBlockError.INTERNAL_ERROR, "failed to compress bytes", ex);
            }
            return bytes;
        }

        byte[] DecompressBytes(byte[] bytes)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(bytes.Length))
                {
                    using (MemoryStream serializedMemoryStream = new MemoryStream(bytes))
                    {
                        using (GZipStream gZipInputStream = new GZipStream(serializedMemoryStream, CompressionMode.Decompress, CompressionLevel.BestCompression, true))
                        {
                            // Decompresses in 1024-byte chunks until Read returns 0; an empty
                            // result counts as a failure and is wrapped as INTERNAL_ERROR like any
                            // other error.
                            byte[] buffer = new byte[1024];
                            int bytesRead = 0;
                            do
                            {
                                bytesRead = gZipInputStream.Read(buffer, 0, buffer.Length);
                                memoryStream.Write(buffer, 0, bytesRead);
                            }
                            while (bytesRead != 0);
                        }
                    }

                    byte[] streamBuffer = memoryStream.GetBuffer();
                    bytes = new byte[memoryStream.Length];
                    Buffer.BlockCopy(streamBuffer, 0, bytes, 0, bytes.Length);

                    if (bytes == null || bytes.Length < 1) throw new Exception("no bytes after decompression");
                }
            }
            catch (Exception ex)
            {
                throw new SaveBlockException(SaveBlockError.INTERNAL_ERROR, "failed to decompress bytes", ex);
            }
            return bytes;
        }

        protected T Deserialize(byte[] bytes, SerializationTarget target, TargetMaskOperation targetMaskOperation,
            T existingObject = default(T), bool decompress = false)
        {
            // Null or empty input skips decompression, matching the rule that empty parts are
            // never compressed.
            if (decompress && bytes != null && bytes.Length > 0)
                bytes = DecompressBytes(bytes);

            try
            {
                return Serializer.Deserialize<T>(bytes, target, targetMaskOperation, existingObject);
            }
            catch (Exception ex)
            {
                throw new SaveBlockException(SaveBlockError.INTERNAL_ERROR,
                    string.Format("BattleTech.Serialzier failed with type {0} deserializing target {1}", typeof(T), target), ex);
            }
        }

        protected void ProcessFileSignature(byte[] bytes)
        {
            // Fails with NOT_A_BLOCK on fewer than four bytes or on any mismatched signature byte,
            // before any stream read is attempted.
            if (bytes.Length < BLOCK_SIGNATURE_LENGTH)
                throw new SaveBlockException(SaveBlockError.NOT_A_BLOCK, "Not enough data to be a block.");
            
            if (bytes[0] != BLOCK_SIGNATURE_BYTE_0 ||
                bytes[1] != BLOCK_SIGNATURE_BYTE_1 ||
                bytes[2] != BLOCK_SIGNATURE_BYTE_2 ||
                bytes[3] != BLOCK_SIGNATURE_BYTE_3)
                throw new SaveBlockException(SaveBlockError.NOT_A_BLOCK, "Invalid file signature.");
        }

        protected void ProcessVersion(byte[] bytes)
        {
            serializationStream.SetBuffer(bytes, BLOCK_SIGNATURE_LENGTH, bytes.Length - BLOCK_SIGNATURE_LENGTH);
            version = serializationStream.GetInt();
        }

        protected void ProcessType(byte[] bytes)
        {
            int offset = TypeHashOffset;
            serializationStream.SetBuffer(bytes, offset, bytes.Length - offset);

            // The type hash is the MD5 of typeof(T).ToString(), so renaming T or its namespace, or
            // changing its type arguments, makes existing blocks fail with INVALID_TYPE.
            byte[] typeHash = CryptoUtil.GetMD5Hash(GetTypeString());
            byte[] receivedTypeHash = serializationStream.GetByteArray();

            if (!CompareHash(typeHash, receivedTypeHash))
                throw new SaveBlockException(SaveBlockError.INVALID_TYPE, "Types don't match.");
        }

        string GetTypeString()
        {
            return typeof(T).ToString();
        }

        /// <summary>
        /// Two null hashes count as equal and a single null as unequal; otherwise the lengths and
        /// then each byte must match.
        /// </summary>
        protected bool CompareHash(byte[] hash1, byte[] hash2)
        {
            if (hash1 == null && hash2 == null)
                return true;
            if (hash1 == null || hash2 == null)
                return false;
            if (hash1.Length != hash2.Length)
                return false;

            for (int i = 0; i < hash1.Length; i++)
            {
                if (hash1[i] != hash2[i])
                    return false;
            }
            return true;
        }
    }
}
