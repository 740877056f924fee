/*
 * Serves as the abstract base for snapshots of networked combat state: an id, a data GUID and
 * hash, the current round, phase and seed, plus whatever data a subclass adds. Subclasses produce
 * the snapshot as text or bytes, build its hash, compare it with another snapshot and corrupt it
 * for tests. The base class gives them helpers for this. HashFunction strips line breaks and
 * returns the lowercase hex MD5 of the UTF-8 text. AppendKeyPair writes fields in a fixed marker
 * layout, and Test_CorruptData drives the subclass corruption hook with random kinds. All
 * instances share one static logger, which the wrapper methods write through.
 */
using fastJSON;
using ZENVORIA.Logging;
using System;
using System.Text;
using UnityEngine;
using BattleTech.Serialization;


namespace BattleTech
{
    [SerializableContract( "BaseStatsCompare" )]
    public abstract class BaseStatsCompare
    {
        [SerializableMember( SerializationTarget.Networking )]
        public int id;
        [SerializableMember( SerializationTarget.Networking )]
        public string dataGUID;
        [SerializableMember( SerializationTarget.Networking )]
        public string dataHash;
        [SerializableMember( SerializationTarget.Networking )]
        public int currentRound;
        [SerializableMember( SerializationTarget.Networking )]
        public int currnetPhase;
        [SerializableMember( SerializationTarget.Networking )]
        public int currentSeed;

        /// <summary>
        /// One logger is shared by every instance, and it is kept out of both the JSON and the
        /// networking serialization.
        /// </summary>
        [NonSerialized] [JsonIgnore]
        private static readonly ILog log = ZENVORIA.Logging.Logger.GetLogger( "CombatLog.ClientStatsCompare", LogLevel.Log );

        [SerializableMember( SerializationTarget.Networking )]
        public bool HasData { get; protected set; }

        /// <summary>
        /// GUID and hash start as the literal text "NOT_SET" rather than null, so
        /// AppendKeyPair-style ToString calls on them do not hit a null.
        /// </summary>
        public BaseStatsCompare()
        {
            dataGUID = "NOT_SET";
            dataHash = "NOT_SET";
        }

        /// <summary>
        /// Test_CorruptData casts random integers 0 to 2 onto these members, so their order
        /// matters. A fourth member would never be chosen unless that range is widened.
        /// </summary>
        protected enum CorruptionOption
        {
            ADD,
            REMOVE,
            MODIFY
        }

        public abstract string GetStringForOutput();

        public abstract byte[] GetBytesForOutput();

        public abstract void IncludeData( bool includeNothing );

        public abstract CompareResult Compare( BaseStatsCompare other );

        public abstract string GenerateHash();

        protected abstract void _Test_CorruptData( CorruptionOption corruptionOption );

        public void AssignID( int id )
        {
            this.id = id;
        }

        /// <summary>
        /// Line breaks are removed before hashing, so text that differs only in CR/LF gives the
        /// same hash. If hashing throws, the error is logged and the empty string is returned
        /// instead of a hash.
        /// </summary>
        protected string HashFunction( string input )
        {
            string content = input;

            string hash = string.Empty;

            content = content.Replace( "\n", string.Empty );
            content = content.Replace( "\r", string.Empty );

            try
            {
                StringBuilder sb = new StringBuilder();

                // Each MD5 byte becomes two lowercase hex digits, for example 0x0A gives "0a". The
                // 16 bytes therefore give a 32-character string.
                byte[] hexHash = CryptoUtil.GetMD5Hash( UnicodeEncoding.UTF8.GetBytes( content ) );

                for ( int i = 0; i < hexHash.Length; i++ )
                {
                    sb.Append( hexHash[i].ToString( "x2" ) );
                }

                hash = sb.ToString();

                // The full input is dumped only when debug logging is on, since snapshots can be
                // large.
                if ( IsDebugEnabled )
                {
                    Log( $"BaseStatsComopare:\ninput:\n\n{content}\n\nhash:\n{hash}" );
                }
            }
            catch ( Exception e )
            {
                Error( "Failed to create Hash: " + e.ToString() );
            }

            return hash;
        }

        /// <summary>
        /// Writes a marker line and a text line for the key, then the same for the value. When
        /// ignore is null, the IGNORE pair is omitted entirely, which changes the resulting text
        /// and any hash built from it.
        /// </summary>
        protected void AppendKeyPair( object key, object value, bool? ignore, StringBuilder stringBuilder )
        {
            stringBuilder.AppendLine( "#####KEY######" );
            stringBuilder.AppendLine( key.ToString() );

            stringBuilder.AppendLine( "#####VALUE######" );
            stringBuilder.AppendLine( value.ToString() );

            if ( ignore.HasValue )
            {
                stringBuilder.AppendLine( "#####IGNORE######" );
                stringBuilder.AppendLine( ignore.Value.ToString() );
            }
        }

        /// <summary>
        /// UnityEngine.Random.Range with integers excludes the upper bound, so option is 0, 1 or 2.
        /// A count of zero or less corrupts nothing.
        /// </summary>
        public void Test_CorruptData( int numCorruptions )
        {
            for ( int i = 0; i < numCorruptions; i++ )
            {
                int option = UnityEngine.Random.Range( 0, 3 );

                _Test_CorruptData( (CorruptionOption)option );
            }
        }

        public bool IsDebugEnabled
        {
            get { return log.IsDebugEnabled; }
        }

        protected void Log( string thing )
        {
            log.Log( thing );
        }

        protected void Debug( string thing )
        {
            log.LogDebug( thing );
        }

        protected void Warning( string thing )
        {
            log.LogWarning( thing );
        }

        protected void Error( string thing )
        {
            log.LogError( thing );
        }

    }
}
