/*
 * Reads only the header of a save block, in header-sized pieces, to check whether it holds type T
 * and, in metadata mode, to extract its metadata. The caller takes NextReadAmount bytes at
 * NextReadOffset, passes them to ProcessBytes, and repeats until DoneReading; type mode needs one
 * read, metadata mode one or two. Any block or serialization error during a read ends reading and
 * is kept as the block's error. After that, IsValidBlock, IsMatchingBlockType and ContainsMetaData
 * can be queried, and GetSaveData builds T from the metadata alone.
 */
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;

namespace BattleTech.Save.Core
{
    public class MultiReadSaveBlock<T> : SaveBlock<T> where T : class
    {
        public enum DesiredData
        {
            TYPE,
            META_DATA
        }

        private bool ReadingForType { get { return desiredData == DesiredData.TYPE; } }
        private bool ReadingForMetaData { get { return DesiredData.META_DATA == desiredData; } }

        /// <summary>
        /// Covers the signature, the version and the type hash, which is all the type check needs;
        /// a 16-byte MD5 hash stored as an array takes StorageSpaceByteArray(16).
        /// </summary>
        private int BlockTypeHashReadAmount
        {
            get
            {
                return
                    //signature
                    4 +
                    //version
                    ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                    //type
                    ZENVORIA.Util.Serialization.StorageSpaceByteArray(16);
            }
        }

        /// <summary>
        /// Reaches through the metadata array's length field: the final StorageSpaceByteArray(0) is
        /// the space an empty array takes, enough for PeekByteArrayLength to read the real length
        /// on the first metadata read.
        /// </summary>
        private int MetaDataArraySizeReadAmount
        {
            get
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
                    ZENVORIA.Util.Serialization.StorageSpaceByteArray(0);
            }
        }

        /// <summary>
        /// Where the metadata array starts, both inside the first read and as the file offset for
        /// the second read.
        /// </summary>
        private int MetaDataArrayOffset { get { return MetaDataArraySizeReadAmount - ZENVORIA.Util.Serialization.StorageSpaceByteArray(0); } }

        public bool DoneReading { get { return nextReadAmount == 0; } }
        public int NextReadOffset { get { return nextReadOffset; } }
        public int NextReadAmount { get { return nextReadAmount; } }

        public bool IsMatchingBlockType
        {
            get
            {
                if (!DoneReading)
                {
                    throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, "Checking Type before reading is complete.");
                }
                return isMatchingBlockType;
            }
        }

        public bool IsValidBlock
        {
            get
            {
                if (!DoneReading)
                {
                    throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, "Checking Type before reading is complete.");
                }
                return multiReadError == SaveBlockError.NONE;
            }
        }

        public bool ContainsMetaData
        {
            get
            {
                if (!DoneReading)
                {
                    throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, "Checking IsEmptyBlock before reading is complete.");
                }
                return metaDataBytes != null && metaDataBytes.Length != 0;
            }
        }


        private DesiredData desiredData;
        /// <summary>
        /// Both are -1 until InitializeMultiRead sets them; nextReadAmount of 0 means done, whether
        /// reading finished or an error stopped it.
        /// </summary>
        private int nextReadOffset = -1;
        private int nextReadAmount = -1;
        private SaveBlockError multiReadError;
        private bool isMatchingBlockType = false;
        private byte[] metaDataHash;
        private byte[] metaDataBytes;
        [NonSerialized][JsonIgnore] static private readonly ILog logger = Logger.GetLogger("Save.Core.MultiReadSaveBlock");

        public MultiReadSaveBlock(DesiredData desiredData) : base(SerializationTarget.MetaData)
        {
            this.desiredData = desiredData;
            InitializeMultiRead();
        }

        /// <summary>
        /// Returns to the first read for the same DesiredData and clears the results and the error,
        /// so the instance can scan another block.
        /// </summary>
        public void Reset()
        {
            InitializeMultiRead();
            isMatchingBlockType = false;
            metaDataHash = null;
            metaDataBytes = null;
            multiReadError = SaveBlockError.NONE;
        }

        public T GetSaveData()
        {
            if (!DoneReading)
            {
                throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, "Checking Type before reading is complete.");
            }
            if (!IsValidBlock)
            {
                throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, "Can't create block from the given data.");
            }

            // In type mode, or when the metadata array was empty, an empty array is deserialized;
            // Deserialize does not decompress empty input.
            byte[] saveData = new byte[0];

            if (ReadingForMetaData && ContainsMetaData)
            {
                saveData = metaDataBytes;
            }

            T block = Deserialize(saveData, SerializationTarget.MetaData, TargetMaskOperation.HAS_ANY, default(T), true);
            if (block == null)
            {
                throw new SaveBlockException(SaveBlockError.INTERNAL_ERROR, "deserialize returned empty data");
            }

            return block;
        }

        public void ProcessBytes(byte[] bytes)
        {
            if (DoneReading)
            {
                throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, "Nothing else to read.");
            }
            if (bytes == null || bytes.Length == 0)
            {
                throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, "No data provided.");
            }
            // Each read must be exactly NextReadAmount bytes; a wrong size throws here and leaves
            // the state unchanged, unlike errors raised during processing.
            if (bytes.Length != nextReadAmount)
            {
                throw new SaveBlockException(SaveBlockError.INVALID_OPERATION, "Didn't receive expected data amount.");
            }

            try
            {
                if (ReadingForType)
                {
                    ProcessBytes_MultiRead_Type(bytes);
                }
                else if (ReadingForMetaData)
                {
                    ProcessBytes_MultiRead_MetaData(bytes);
                }
            }
            catch (SaveBlockException saveBlockException)
            {
                // Setting the amount to 0 marks reading as done, so IsValidBlock now reports false
                // instead of throwing.
                multiReadError = saveBlockException.BlockError;
                nextReadAmount = 0;
                // A missing signature or a different type is logged only at debug level; every
                // other block error is logged as an error.
                if (saveBlockException.BlockError == SaveBlockError.NOT_A_BLOCK || saveBlockException.BlockError == SaveBlockError.INVALID_TYPE)
                {
                    logger.LogDebug(saveBlockException);
                }
                else
                {
                    logger.LogError(saveBlockException);
                }
            }
            catch (ZENVORIA.Util.SerializationException ex)
            {
                // Stream read failures are recorded as a corrupt file.
                SaveBlockException blockException = new SaveBlockException(SaveBlockError.CORRUPT_FILE, "Error processing block.", ex);
                multiReadError = blockException.BlockError;
                nextReadAmount = 0;
                logger.LogError(blockException);
            }

        }


        void InitializeMultiRead()
        {
            nextReadOffset = 0;
            if (ReadingForType)
            {
                nextReadAmount = BlockTypeHashReadAmount;
            }
            else if (ReadingForMetaData)
            {
                nextReadAmount = MetaDataArraySizeReadAmount;
            }
        }

        /// <summary>
        /// A single read is enough: the signature and the type hash are checked, the version is
        /// stored, and success marks the block as matching.
        /// </summary>
        void ProcessBytes_MultiRead_Type(byte[] bytes)
        {
            ProcessFileSignature(bytes);
            ProcessVersion(bytes);
            ProcessType(bytes);
            isMatchingBlockType = true;
            nextReadAmount = 0;
        }

        void ProcessBytes_MultiRead_MetaData(byte[] bytes)
        {
            if (nextReadOffset == 0)
            {
                ProcessFileSignature(bytes);
                ProcessVersion(bytes);
                ProcessType(bytes);

                isMatchingBlockType = true;
                // ProcessType leaves the stream just past the type hash, so the next array read is
                // the stored MD5 of the metadata.
                metaDataHash = serializationStream.GetByteArray();

                // Repositions the stream over the same bytes at the metadata array to peek at its
                // length. For example, a 300-byte array makes the second read
                // StorageSpaceByteArray(300) bytes at MetaDataArrayOffset.
                serializationStream.SetBuffer(bytes, MetaDataArrayOffset, bytes.Length - MetaDataArrayOffset);
                int metaDataArrayLength = serializationStream.PeekByteArrayLength();
                // An empty metadata array leaves nothing more to read, so ContainsMetaData will be
                // false.
                if (metaDataArrayLength == 0)
                {
                    nextReadAmount = 0;
                    return;
                }
                nextReadOffset = MetaDataArrayOffset;
                nextReadAmount = ZENVORIA.Util.Serialization.StorageSpaceByteArray(metaDataArrayLength);

            }
            else if (MetaDataArrayOffset == nextReadOffset)
            {
                // The second read begins exactly at the array, so the stream starts at 0; the
                // array's MD5 must equal the hash saved in the header.
                serializationStream.SetBuffer(bytes, 0, bytes.Length);
                metaDataBytes = serializationStream.GetByteArray();
                byte[] hash = CryptoUtil.GetMD5Hash(metaDataBytes);

                if (!CompareHash(metaDataHash, hash))
                    throw new SaveBlockException(SaveBlockError.CORRUPT_FILE, "Invalid MetaData hash.");

                nextReadAmount = 0;
            }
            else
            {
                throw new SaveBlockException(SaveBlockError.INTERNAL_ERROR, string.Format("Unexpected nextReadOffset of {0}", nextReadOffset));
            }
        }


    }
}
