/*
 * Keeps a single in-memory SQLite copy of the metadata database file and exposes Dapper query and
 * execute calls on it. On first access, Init picks a streaming-assets root from a short list of
 * candidates and attaches that root's database file as MDD_DB. It then copies every table and
 * index definition and every row into memory, and detaches the file. Each query wrapper locks on
 * the connection object while the Dapper call runs. WriteInMemoryDBToDisk runs the copy the other
 * way through a temporary file. Rebuild regenerates the file on disk from schema and data scripts
 * through FileBackedSQLiteDB.
 */
using BattleTech.ModSupport;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using BattleTech;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;
using Dapper;
using Mono.Data.Sqlite;

namespace BattleTech.Data
{
    /// <summary>
    /// This is a singleton class with access to the metadata database. Most of this should be a wrapper around Dapper
    /// </summary>
    [ScriptBinding(Name = "MDD")]
    public class MetadataDatabase
    {
        private static ILog log = ZENVORIA.Logging.Logger.GetLogger("Data.MetaDataDatabase");

        const string MDDB_NAME = "MetadataDatabase.db";
        const string MDDB_TMP = MDDB_NAME + ".tmp";
        const string MDDB_BASELINE_SCHEMA_NAME = "baseline.sql";
        const string MDDB_TRANSACTION_HISTORY_NAME = "transactions.sql";
        const string MDDB_TAGDATA_NAME = "tagdata.sql";
        const string MDDB_DYNAMICLANCEDIFFICULTYDATA_NAME = "dynamiclancedifficultydata.sql";

        /// <summary>
        /// Null until OpenInMemoryDBConnection creates it, and set back to null by Shutdown.
        /// InitInstance treats null here as a sign that a fresh instance is needed. Every public
        /// wrapper also uses this object as its lock.
        /// </summary>
        private IDbConnection inMemoryDB;

        /// <summary>
        /// When mods are enabled and ModLoader supplies a non-empty path, that path wins. Otherwise
        /// the result is MDD/MetadataDatabase.db under the current candidate root. Because it reads
        /// CurrentStreamingAssetsPathIndex, the value changes as Init and Rebuild step through the
        /// roots.
        /// </summary>
        public string MDD_DB_PATH
        {
            get
            {
                if (ModLoader.AreModsEnabled)
                {
                    // if ModLoader exists, and a mod created a new db path
                    if (!string.IsNullOrEmpty(ModLoader.ModMDDBPath))
                    {
                        return ModLoader.ModMDDBPath;
                    }
                }
                return Path.Combine(MDDB_DB_DIR, MDDB_NAME);
            }
        }

        /// <summary>
        /// Follows the same rule as MDD_DB_PATH with ".tmp" added, so the temporary file always
        /// sits beside whichever database file is in use.
        /// </summary>
        public string MDD_TMP_PATH
        {
            get
            {
                if (ModLoader.AreModsEnabled)
                {
                    // if ModLoader exists, and a mod created a new db path
                    if (!string.IsNullOrEmpty(ModLoader.ModMDDBPath))
                    {
                        return ModLoader.ModMDDBPath + ".tmp";
                    }
                }
                return Path.Combine(MDDB_DB_DIR, MDDB_TMP);
            }
        }

        /// <summary>
        /// Builds a folder under the user's application-data directory from the Unity company name;
        /// the two properties below add the product name and then the database file name.
        /// </summary>
        private string MDDB_DB_FALLBACK_ROOT_DIR
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), Application.companyName);
            }
        }

        private string MDDB_DB_FALLBACK_DIR
        {
            get
            {
                return Path.Combine(MDDB_DB_FALLBACK_ROOT_DIR, Application.productName);
            }
        }

        private string MDDB_DB_FALLBACK_PATH
        {
            get
            {
                return Path.Combine(MDDB_DB_FALLBACK_DIR, MDDB_NAME);
            }
        }

        /// <summary>
        /// Candidate roots, filled once by GenerateStreamingAssetsPaths; null before that.
        /// </summary>
        private static string[] streamingAssetsPaths = null;
        /// <summary>
        /// Returns the candidate at the current index. It falls back to Unity's own
        /// streaming-assets path when the list is null or the index is out of range, so every path
        /// property still yields a usable string.
        /// </summary>
        private static string StreamingAssetsPath
        {
            get
            {
                if (streamingAssetsPaths == null || 
                    CurrentStreamingAssetsPathIndex < 0 || 
                    CurrentStreamingAssetsPathIndex >= streamingAssetsPaths.Length)
                {
                    return Application.streamingAssetsPath;
                }
                return streamingAssetsPaths[CurrentStreamingAssetsPathIndex];
            }
        }

        /// <summary>
        /// Never less than 1. This lets the loops in Init and Rebuild try at least one root even
        /// before any list exists.
        /// </summary>
        private static int NumStreamingAssetsPaths
        {
            get
            {
                if (streamingAssetsPaths == null || streamingAssetsPaths.Length < 1)
                {
                    return 1;
                }
                return streamingAssetsPaths.Length;
            }
        }

        /// <summary>
        /// Shared by all path properties. It is static, so it outlives any one instance;
        /// InitInstance resets it to 0 before building a new instance.
        /// </summary>
        private static int CurrentStreamingAssetsPathIndex { get; set; }

        private string MDDB_DB_DIR
        {
            get
            {
                // Path.Combine with a single argument returns that argument, so this is simply the
                // root joined with "MDD".
                return Path.Combine(StreamingAssetsPath, Path.Combine("MDD"));
            }
        }

        private string MDDB_SCHEMA_DIR
        {
            get
            {
                return Path.Combine(StreamingAssetsPath, Path.Combine("MDD", "schema"));
            }
        }

        private string MDDB_DATA_DIR
        {
            get
            {
                return Path.Combine(StreamingAssetsPath, Path.Combine("MDD", "data"));
            }
        }

        private string MDDB_BASELINE_SCHEMA_PATH
        {
            get
            {
                return Path.Combine(MDDB_SCHEMA_DIR, MDDB_BASELINE_SCHEMA_NAME);
            }
        }

        private string MDDB_TRANSACTION_HISTORY_PATH
        {
            get
            {
                return Path.Combine(MDDB_DATA_DIR, MDDB_TRANSACTION_HISTORY_NAME);
            }
        }

        private string MDDB_TAGDATA_PATH
        {
            get
            {
                return Path.Combine(MDDB_DATA_DIR, MDDB_TAGDATA_NAME);
            }
        }

        private string MDDB_DYNAMICLANCEDIFFICULTYDATA_PATH
        {
            get
            {
                return Path.Combine(MDDB_DATA_DIR, MDDB_DYNAMICLANCEDIFFICULTYDATA_NAME);
            }
        }

        /// <summary>
        /// Every read calls InitInstance, so after Shutdown has cleared the instance, the next
        /// access reopens and reloads the database.
        /// </summary>
        public static MetadataDatabase Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        private static MetadataDatabase instance;

        static MetadataDatabase()
        {
            InitInstance();
        }

        private static void InitInstance()
        {
            // Also rebuilds when an instance exists but its connection was cleared.
            if (instance == null || instance.inMemoryDB == null)
            {
                CurrentStreamingAssetsPathIndex = 0;
                instance = new MetadataDatabase();
            }
        }

        /// <summary>
        /// Any exception from Init is rethrown unchanged, so a failed load surfaces from the first
        /// Instance access or from the static constructor.
        /// </summary>
        private MetadataDatabase()
        {
            // this class is not thread safe.
            try
            {
                Init();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Init()
        {
           // WARNING: If MetadataDatabase ever becomes thread safe, then as a Unity object the streaming asset path doesn't initialize until after the first frame.
            //          We will need to handle initialization differently in that case.
            GenerateStreamingAssetsPaths();

            // The loop walks the roots in a circle from the current index. With two roots and a
            // start of 1, it tries index 1 and then index 0. The first root whose file opens stays
            // selected for all later path lookups.
            int initialPathIndex = CurrentStreamingAssetsPathIndex;
            for (int i = 0; i < NumStreamingAssetsPaths; i++)
            {
                CurrentStreamingAssetsPathIndex = (initialPathIndex + i) % NumStreamingAssetsPaths;

                // early-out if we can't even find a database to open
                if (File.Exists(MDD_DB_PATH))
                {
                    OpenInMemoryDBConnection();
                }
                if (inMemoryDB != null)
                {
                    break;
                }
            }

            if (inMemoryDB == null)
            {
                throw new Exception("Unable to open MDD with preferred paths.");
            }

            log.Log("MDD opened successfully.");
        }

        /// <summary>
        /// Tries each root from the current index, building a FileBackedSQLiteDB from that root's
        /// database path, baseline schema, schema folder, and the transaction-history and tag-data
        /// scripts. A failed construction is logged and the next root is tried. The first success
        /// is used, and the index is left pointing at it. Nothing here reloads inMemoryDB.
        /// </summary>
        public void Rebuild(bool includeTransactionHistory = true)
        {
            // WARNING: If MetadataDatabase ever becomes thread safe, then as a Unity object the streaming asset path doesn't initialize until after the first frame.
            //          We will need to handle initialization differently in that case.

            int initialPathIndex = CurrentStreamingAssetsPathIndex;
            FileBackedSQLiteDB sqlDB = null;
            for (int i = 0; i < NumStreamingAssetsPaths; i++)
            {
                CurrentStreamingAssetsPathIndex = (initialPathIndex + i) % NumStreamingAssetsPaths;

                try
                {
                    sqlDB = new FileBackedSQLiteDB(log, MDD_DB_PATH, MDDB_BASELINE_SCHEMA_PATH, MDDB_SCHEMA_DIR,
                        new string[] { MDDB_TRANSACTION_HISTORY_PATH, MDDB_TAGDATA_PATH });
                }
                catch(Exception e)
                {
                    log.LogWarning("MDD Path Failed! " + StreamingAssetsPath);
                    log.LogException(e);
                }
                // After a failed construction the assignment never happened, so sqlDB is still
                // null and the loop continues.
                if (sqlDB != null)
                {
                    break;
                }
            }

            if (sqlDB == null)
            {
                throw new Exception("Unable to open MDD with preferred paths.");
            }

            sqlDB.Rebuild(includeTransactionHistory);
        }

        /// <summary>
        /// Looks for a table with exactly this name in the main schema. If one is found, all of its
        /// rows are deleted and the table itself is kept. A missing table makes the call do
        /// nothing.
        /// </summary>
        public void SafeDropTable(string table)
        {
            string sqlCheckSchema = "SELECT name FROM sqlite_master WHERE type='table' AND name=@TableName";
            if (Query<string>(sqlCheckSchema, new { TableName = table }).Count() == 1)
            {
                string sqlDelete = "DELETE FROM " + QuoteIdentifier(table);
                Execute(sqlDelete);
            }
        }

        /// <summary>
        /// This and every wrapper below hold the lock on inMemoryDB only while the Dapper call
        /// itself runs.
        /// </summary>
        public int Execute(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Execute(inMemoryDB, command);
            }
        }

        public int Execute(string sql, object param = null, IDbTransaction transaction = null,
            int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Execute(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// The reader is returned after the lock has been released, so reading rows from it happens
        /// outside the lock; the caller must dispose it.
        /// </summary>
        public IDataReader ExecuteReader(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.ExecuteReader(inMemoryDB, command);
            }
        }

        public IDataReader ExecuteReader(string sql, object param = null, IDbTransaction transaction = null,
            int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.ExecuteReader(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public IDataReader ExecuteReader(CommandDefinition command, CommandBehavior behavior)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.ExecuteReader(inMemoryDB, command, behavior);
            }
        }

        public object ExecuteScalar(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.ExecuteScalar(inMemoryDB, command);
            }
        }

        public object ExecuteScalar(string sql, object param = null, IDbTransaction transaction = null,
            int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.ExecuteScalar(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public T ExecuteScalar<T>(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.ExecuteScalar<T>(inMemoryDB, command);
            }
        }

        public T ExecuteScalar<T>(string sql, object param = null, IDbTransaction transaction = null,
            int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.ExecuteScalar<T>(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public IEnumerable<T> Query<T>(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Query<T>(inMemoryDB, command);
            }
        }

        /// <summary>
        /// With buffered set to false, Dapper yields rows lazily, so they are read after this lock
        /// has been released.
        /// </summary>
        public IEnumerable<T> Query<T>(string sql, object param = null, IDbTransaction transaction = null,
            bool buffered = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Query<T>(inMemoryDB, sql, param, transaction, buffered, commandTimeout, commandType);
            }
        }

        public IEnumerable<object> Query(Type type, string sql, object param = null,
            IDbTransaction transaction = null, bool buffered = true, int? commandTimeout = null,
            CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Query(inMemoryDB, type, sql, param, transaction, buffered, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// splitOn names the column where Dapper starts filling the next type; with the default
        /// "Id", each joined object must begin with a column called Id.
        /// </summary>
        public IEnumerable<TReturn> Query<TFirst, TSecond, TReturn>(string sql, Func<TFirst, TSecond, TReturn> map,
            object param = null, IDbTransaction transaction = null, bool buffered = true, string splitOn = "Id",
            int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Query<TFirst, TSecond, TReturn>(inMemoryDB, sql, map, param, transaction, buffered, splitOn, commandTimeout, commandType);
            }
        }

        public IEnumerable<TReturn> Query<TFirst, TSecond, TThird, TReturn>(string sql, Func<TFirst, TSecond, TThird, TReturn> map,
            object param = null, IDbTransaction transaction = null, bool buffered = true, string splitOn = "Id",
            int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Query<TFirst, TSecond, TThird, TReturn>(inMemoryDB, sql, map, param, transaction, buffered, splitOn, commandTimeout, commandType);
            }
        }

        public IEnumerable<TReturn> Query<TFirst, TSecond, TThird, TFourth, TReturn>(string sql, Func<TFirst, TSecond, TThird, TFourth, TReturn> map,
            object param = null, IDbTransaction transaction = null, bool buffered = true, string splitOn = "Id",
            int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Query<TFirst, TSecond, TThird, TFourth, TReturn>(inMemoryDB, sql, map, param, transaction, buffered, splitOn, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// Maps each row into the types given in order, passing the parts to map as an object
        /// array.
        /// </summary>
        public IEnumerable<TReturn> Query<TReturn>(string sql, Type[] types, Func<object[], TReturn> map,
            object param = null, IDbTransaction transaction = null, bool buffered = true, string splitOn = "Id",
            int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.Query<TReturn>(inMemoryDB, sql, types, map, param, transaction, buffered, splitOn, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// The QueryFirst forms throw when there are no rows, while the QueryFirstOrDefault forms
        /// return default. The QuerySingle forms throw on zero or more than one row, and
        /// QuerySingleOrDefault returns default on zero but still throws on more than one.
        /// </summary>
        public T QueryFirst<T>(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QueryFirst<T>(inMemoryDB, command);
            }
        }

        public T QueryFirst<T>(string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QueryFirst<T>(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public object QueryFirst(Type type, string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QueryFirst(inMemoryDB, type, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public T QueryFirstOrDefault<T>(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QueryFirstOrDefault<T>(inMemoryDB, command);
            }
        }

        public T QueryFirstOrDefault<T>(string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QueryFirstOrDefault<T>(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public object QueryFirstOrDefault(Type type, string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QueryFirstOrDefault(inMemoryDB, type, sql, param, transaction, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// The returned GridReader is read after the lock has been released, one result set after
        /// another.
        /// </summary>
        public SqlMapper.GridReader QueryMultiple(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QueryMultiple(inMemoryDB, command);
            }
        }
        public SqlMapper.GridReader QueryMultiple(string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QueryMultiple(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public T QuerySingle<T>(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QuerySingle<T>(inMemoryDB, command);
            }
        }

        public T QuerySingle<T>(string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QuerySingle<T>(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public object QuerySingle(Type type, string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QuerySingle(inMemoryDB, type, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public T QuerySingleOrDefault<T>(CommandDefinition command)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QuerySingleOrDefault<T>(inMemoryDB, command);
            }
        }

        public T QuerySingleOrDefault<T>(string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QuerySingleOrDefault<T>(inMemoryDB, sql, param, transaction, commandTimeout, commandType);
            }
        }

        public object QuerySingleOrDefault(Type type, string sql, object param = null, IDbTransaction transaction = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            lock (inMemoryDB)
            {
                return SqlMapper.QuerySingleOrDefault(inMemoryDB, type, sql, param, transaction, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// Only the Windows candidate list is built here, whatever the platform.
        /// </summary>
        public static void GenerateStreamingAssetsPaths()
        {
            UpdateStreamingAssetsPathsWindows();
        }
        #region UpdateStreamingAssetsPathsPlatformSpecific
        // There is no immediate to execute platform-specific methods so we use this "best guess" method to check manually.
        private static void UpdateStreamingAssetsPathsWindows()
        {
            // Filled only once; later calls keep the first list even if Unity's path has changed.
            if (streamingAssetsPaths != null)
            {
                return;
            }
            string SAPath = Application.streamingAssetsPath;

            // The second candidate is the tail of the path from "BattleTech_Data" onward, made
            // relative to the working directory. For example,
            // "D:/Game/BattleTech_Data/StreamingAssets" becomes
            // ".\BattleTech_Data/StreamingAssets". If the marker is missing, the whole rooted path
            // comes back, and Path.Combine returns it unchanged, so both candidates are equal.
            streamingAssetsPaths = new string[] {
                SAPath,
                Path.Combine(@".\",
                TruncatePathAt(SAPath, "BattleTech_Data"))
            };
        }

        /// <summary>
        /// Same scheme, cutting at "Contents" and placing the tail under "BattleTech.app".
        /// </summary>
        private static void UpdateStreamingAssetsPathsOSX()
        {
            if (streamingAssetsPaths != null)
            {
                return;
            }
            string SAPath = Application.streamingAssetsPath;

            streamingAssetsPaths = new string[] {
                SAPath,
                Path.Combine("BattleTech.app",
                TruncatePathAt(SAPath, "Contents"))
            };
        }
        #endregion

        /// <summary>
        /// Keeps everything from the last occurrence of the marker to the end. For example,
        /// "a/b/Contents/Resources" cut at "Contents" gives "Contents/Resources". With no
        /// occurrence, the input is returned as is.
        /// </summary>
        private static string TruncatePathAt(string path, string truncationPoint)
        {
            int index = path.LastIndexOf(truncationPoint);

            if (index < 0)
            {
                return path;
            }

            path = path.Remove(0, index);
            return path;
        }

        /// <summary>
        /// Wraps the name in double quotes and doubles any quote inside it, so my"tab becomes
        /// "my""tab" and is read by SQLite as one identifier.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Reuses one command and runs the statements in list order, so tables must come before
        /// indexes that refer to them. The first failing statement throws and skips the rest.
        /// </summary>
        private void ExecuteNonQueryCommandList(List<string> sqlNonQueryCommands)
        {
            using (IDbCommand createCommand = inMemoryDB.CreateCommand())
            {
                for (int i = 0; i < sqlNonQueryCommands.Count; i++)
                {
                    createCommand.CommandText = sqlNonQueryCommands[i];
                    createCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The unqualified sqlite_master is the main, in-memory schema, so this lists only
        /// in-memory tables even while MDD_DB is attached.
        /// </summary>
        private List<string> QueryInMemoryDBTableNames()
        {
            string text = "SELECT name FROM sqlite_master WHERE type='table'";
            List<string> list = new List<string>();
            using (IDbCommand dbCommand = this.inMemoryDB.CreateCommand())
            {
                dbCommand.CommandText = text;
                using (IDataReader dataReader = dbCommand.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        list.Add(dataReader[0].ToString());
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// An empty or null filePath means the default database path. The temporary file is always
        /// copied from MDD_DB_PATH, so that file must exist even when writing elsewhere. Its
        /// existing table definitions are kept and only the rows are replaced.
        /// </summary>
        public void WriteInMemoryDBToDisk(string filePath = null)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = MDD_DB_PATH;
            }

            if (inMemoryDB.State == ConnectionState.Open)
            {
                List<string> tables = QueryInMemoryDBTableNames();

                // Create the temporary file for writing
                if (File.Exists(MDD_TMP_PATH))
                {
                    File.Delete(MDD_TMP_PATH);
                }
                // File.Copy throws if the source database is missing, before anything has been
                // attached.
                File.Copy(MDD_DB_PATH, MDD_TMP_PATH);

                // Attach the temp file with the in-memory DB and clean it out (otherwise turn-based changes mount up)
                // Attach opens the in-memory DB as read-write, forcing this to be in the main Unity thread.
                AttachDiskDBToInMemoryDB(MDD_TMP_PATH);
                for (int i = 0; i < tables.Count; i++)
                {
                    using (IDbCommand command = this.inMemoryDB.CreateCommand())
                    {
                        // The MDD_DB prefix aims the delete at the attached temporary file and not
                        // at the in-memory table of the same name.
                        command.CommandText = string.Format("DELETE FROM MDD_DB." + QuoteIdentifier(tables[i]), new object[0]);
                        command.ExecuteNonQuery();
                    }
                }

                // Save the in-memory DB out to the temporary database
                for (int j = 0; j < tables.Count; j++)
                {
                    using (IDbCommand command = this.inMemoryDB.CreateCommand())
                    {
                        // Copies each in-memory table into the table of the same name in the file
                        // with SELECT *. This relies on both having the same columns in the same
                        // order, and a table that exists only in memory makes the statement fail.
                        command.CommandText = string.Format("INSERT OR REPLACE INTO MDD_DB.{0} SELECT * FROM {0}", QuoteIdentifier(tables[j]));
                        command.ExecuteNonQuery();
                    }
                }

                // Detach it so we can overwrite it with the temp file
                DetachMDDFromInMemoryDB();

                // Overwrite the original database with our temp file
                if (filePath == MDD_DB_PATH && File.Exists(MDD_DB_PATH))
                {
                    File.Delete(MDD_DB_PATH);
                }
                File.Move(MDD_TMP_PATH, filePath);
                log.Log("MDD Saved.");
            }
            else
            {
                // A closed connection writes nothing and only logs.
                log.LogWarning("In Memory DB Connection is not open.");
            }
        }

        /// <summary>
        /// The path is bound as a parameter, not pasted into the SQL text. Every qualified
        /// statement in this class refers to the MDD_DB alias.
        /// </summary>
        private void AttachDiskDBToInMemoryDB(string dbPath)
        {
            SqliteCommand attachCommand = new SqliteCommand("ATTACH @dbPath AS MDD_DB") { Connection = inMemoryDB as SqliteConnection };
            attachCommand.Parameters.AddWithValue("@dbPath", dbPath);
            attachCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Must follow each attach, because SQLite refuses a second ATTACH under a name that is
        /// already in use.
        /// </summary>
        private void DetachMDDFromInMemoryDB()
        {
            using (IDbCommand command = this.inMemoryDB.CreateCommand())
            {
                command.CommandText = "DETACH DATABASE 'MDD_DB'";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// In the editor while playing, this returns early and leaves the connection open.
        /// Otherwise it clears both the connection and the instance, so the next Instance access
        /// loads from disk again. Unsaved in-memory changes are lost unless WriteInMemoryDBToDisk
        /// ran first.
        /// </summary>
        public void Shutdown()
        {
            if (Application.isEditor && Application.isPlaying)
            {
                return;
            }

            if (inMemoryDB != null)
            {
                inMemoryDB.Close();
                inMemoryDB = null;
                instance = null;
            }
        }

        /// <summary>
        /// Copies the file at MDD_DB_PATH into memory. It reads the CREATE statements for tables
        /// and indexes from the attached file and replays them, tables first. It then copies rows
        /// table by table and detaches. Entries with empty SQL, such as automatic indexes, are
        /// skipped because they cannot be replayed.
        /// </summary>
        private void OpenInMemoryDBConnection()
        {
            List<string> tableSchemaSQL = new List<string>();
            List<string> indexSchemaSQL = new List<string>();

            string queryTableSchema = "SELECT sql FROM MDD_DB.sqlite_master WHERE type='table'";
            string queryIndexSchema = "SELECT sql FROM MDD_DB.sqlite_master WHERE type='index'";

            if (inMemoryDB == null)
            {
                // Opens a private in-memory SQLite database; another connection with this string
                // would see a separate, empty one.
                inMemoryDB = new SqliteConnection("URI=file::memory:");
            }
           
            inMemoryDB.Open();

            AttachDiskDBToInMemoryDB(MDD_DB_PATH);

            using (IDbCommand queryTablesCommand = this.inMemoryDB.CreateCommand())
            {
                queryTablesCommand.CommandText = queryTableSchema;
                using (IDataReader queryTablesReader = queryTablesCommand.ExecuteReader())
                {
                    while (queryTablesReader.Read())
                    {
                        if (!string.IsNullOrEmpty(queryTablesReader[0].ToString()))
                        {
                            tableSchemaSQL.Add(queryTablesReader[0].ToString());
                        }
                    }
                }
            }
            using (IDbCommand queryIndexCommand = this.inMemoryDB.CreateCommand())
            {
                queryIndexCommand.CommandText = queryIndexSchema;
                using (IDataReader queryIndexReader = queryIndexCommand.ExecuteReader())
                {
                    while (queryIndexReader.Read())
                    {
                        if (!string.IsNullOrEmpty(queryIndexReader[0].ToString()))
                        {
                            indexSchemaSQL.Add(queryIndexReader[0].ToString());
                        } 
                    }
                }
            }

            ExecuteNonQueryCommandList(tableSchemaSQL);
            ExecuteNonQueryCommandList(indexSchemaSQL);

            // Every in-memory table is filled from the file table of the same name; this assumes
            // the in-memory database was empty before.
            List<string> tables = QueryInMemoryDBTableNames();
           
            using (IDbCommand insertCommand = this.inMemoryDB.CreateCommand())
            {
                for (int i = 0; i < tables.Count;i++)
                {
                    insertCommand.CommandText = string.Format("INSERT INTO {0} SELECT * FROM MDD_DB.{0}", QuoteIdentifier(tables[i]));
                    insertCommand.ExecuteNonQuery();
                }
            }

            DetachMDDFromInMemoryDB();
        }

        /// <summary>
        /// Has no time-zone kind, and neither conversion below adjusts for zones.
        /// </summary>
        private static readonly DateTime unixEpoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// Null gives null. The cast truncates toward zero, so one minute 40.9 seconds after
        /// unixEpoch gives 100.
        /// </summary>
        public static long? DateTimeToUnixSeconds(DateTime? dateTime)
        {
            long? result = null;
            if (dateTime != null)
            {
                result = (long)(dateTime.Value - unixEpoch).TotalSeconds;
            }
            return result;
        }

        /// <summary>
        /// Null gives null; 100 gives unixEpoch plus one minute 40 seconds.
        /// </summary>
        public static DateTime? UnixSecondsToDateTime(long? unixSeconds)
        {
            DateTime? result = null;
            if (unixSeconds != null)
            {
                result = unixEpoch.AddSeconds(unixSeconds.Value);
            }
            return result;
        }

        /// <summary>
        /// A script-callable entry point. An empty path means the instance's default file, and
        /// reading Instance may first load the database.
        /// </summary>
        [ScriptBinding]
        public static void SaveMDDToPath(string filePath = null)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = Instance.MDD_DB_PATH;
            }

            Instance.WriteInMemoryDBToDisk(filePath);
        }
    }
}
