using Dapper;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using UnityEngine;

namespace ZENVORIA.Data
{
  /// <summary>
  /// Documentation: https://github.com/StackExchange/dapper-dot-net
  /// File backed SQLite database that can be wiped and rebuilt from its schema, migration and transaction files.
  /// </summary>
  public class FileBackedSQLiteDB : IDisposable
  {
    #region "Schema Management"
    /// The logger.
    ILog logger;

    /// <summary>
    /// Fills one SchemaUpdate row with an id, the 0-based slot, the drop flag and the migration
    /// name. The flag is a C# bool, so it is written as 'False' or 'True'. Example: slot 2 of
    /// schema3_foo.sql gives INSERT INTO SchemaUpdate VALUES('&lt;guid&gt;',2,'False','foo');
    /// </summary>
    const string SCHEMA_UPDATE_SQL_FORMAT = "INSERT INTO SchemaUpdate VALUES('{0}',{1},'{2}','{3}');";

    /// <summary>
    /// The transaction files, these files are used to sync the state of the mddb between reloads. It's a record of current state in SQL form minus the schemea.
    /// </summary>
    private List<string> transactionFiles = new List<string>();

    /// <summary>
    /// The path to the DB File.
    /// </summary>
    public string DBFilePath { get; set; }

    /// <summary>
    /// The path to the baseline schema load file.
    /// </summary>
    public string BaseLineSchemaFilePath { get; set; }

    /// <summary>
    /// The directory contianing, the migration files.
    /// </summary>
    public string SchemaDirectory { get; set; }

    /// <summary>
    /// Caches the full MDDB path as it will not change between invocations
    /// </summary>
    string fullMDDBPath;

    /// <summary>
    /// Initializes a new instance of the <see cref="ZENVORIA.Data.FileBackedSQLiteDB"/> class.
    /// </summary>
    /// <param name="logger">Logger.</param>
    /// <param name="dbFilePath">DB file path, can be relative or absolute.</param>
    /// <param name="baseSchemaFilePath">Base schema file path, this is the schema before schema.updatesql gets applied</param>
    /// <param name="schemaDirectory">Schema directory, the directory containing the named files schema.updatesql</param>
    /// <param name="transactionFiles">This is binary data that the game will pass in to enrich the mddb, it's simply the SQL, minus schema updates.</param>
    public FileBackedSQLiteDB(ILog logger, string dbFilePath, string baseSchemaFilePath, string schemaDirectory, params string[] transactionFiles)
    {
      this.logger = logger;
      this.DBFilePath = dbFilePath;
      this.BaseLineSchemaFilePath = baseSchemaFilePath;
      this.SchemaDirectory = schemaDirectory;
      // Transaction files run in the order they were added. Rebuild runs them after the migrations
      // and before the drops.
      this.AddAdditionalTransactionFiles(transactionFiles);
    }

    /// <summary>
    /// Adds the additional transaction files.
    /// </summary>
    /// <param name="files">Files.</param>
    public void AddAdditionalTransactionFiles(params string[] files)
    {
      // Paths already in the list are skipped, so each file runs once and keeps the position where
      // it was first added.
      this.transactionFiles.AddRange(files.Where(x => !this.transactionFiles.Contains(x)));
    }

    #endregion "Schema Management"

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      // Dispose goes through Close without auto-commit, so a pending transaction keeps the
      // connection open.
      this.Close();
    }

    string ActiveDbPath
    {
      get
      {
        return this.DBFilePath;
      }
    }

    string CONNECTION_URI
    {
      get
      {
        // Mono.Data.Sqlite connection string. For example, DBFilePath "Data/mddb.sqlite" gives
        // "URI=file:Data/mddb.sqlite".
        return "URI=file:" + this.ActiveDbPath;
      }
    }

    /// <summary>
    /// The connection URI used to open the database.
    /// </summary>
    public string ConnectionURI
    {
      get
      {
        return this.CONNECTION_URI;
      }
    }

    /// <summary>
    /// Determines whether the MDDB exists.
    /// </summary>
    /// <returns><c>true</c> if the MDDB exists; otherwise, <c>false</c>.</returns>
    public bool DatabaseExists()
    {
      // The path is cached on the first call, so a later change to DBFilePath is not seen here.
      // The other members read DBFilePath directly.
      if (string.IsNullOrEmpty(this.fullMDDBPath))
      {
        this.fullMDDBPath = this.ActiveDbPath;
      }
      return File.Exists(this.fullMDDBPath);
    }

    /// <summary>
    /// Wipes and rebuilds the MDDB.
    /// </summary>
    public void Rebuild(bool includeTransactionHistory = true)
    {
      //release the DB, close out the connection.
      this.Close();


      //perform a delete
      try
      {
        // The delete needs Close above to have released the connection, and Close keeps it open
        // while a transaction is pending.
        if (File.Exists(this.ActiveDbPath))
        {
          File.Delete(this.ActiveDbPath);
        }
      }
      catch (IOException IoEx)
      {
        // Only a sharing violation, found by its message text, is logged and passed over. Any
        // other IO error ends the rebuild.
        if (IoEx.Message.Contains("Sharing"))
        {
          logger.LogError("Sharing violation, Do you have the MDDB open in an external tool?", IoEx);
        }
        else
        {
          throw;
        }
      }

      //is the directory available?
      string directory = Path.GetDirectoryName(this.ActiveDbPath);

      if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
      {
        Directory.CreateDirectory(directory);
      }

      // Creates an empty database file at the path. The base schema and the migrations below fill
      // it.
      SqliteConnection.CreateFile(this.ActiveDbPath);

      if (this.DatabaseExists())
      {
        using (IDbConnection dbConnection = new SqliteConnection(CONNECTION_URI))
        {
          dbConnection.Open();

          //Load our base schema
          dbConnection.Execute(File.ReadAllText(BaseLineSchemaFilePath));

          //Now load our update / drop table schema's, we do this by using transactions and committing each one, this gives the client
          //the opportunity to basically change it's mind mid way through the migration.
          string[] allFiles = Directory.GetFiles(this.SchemaDirectory, "schema?_*.sql", SearchOption.TopDirectoryOnly);
          // The arrays are indexed by the slot digit rather than by file order, so migrations run
          // in slot order whatever order GetFiles returns. A slot with no file stays null and is
          // skipped.
          string[] allNames = new string[10];
          string[] allSql = new string[10];
          string[] dropStatements = new string[10];

          //arrange the files so that we can put them into their slots, only apply handle the first 10 slots
          foreach (string fileName in allFiles)
          {
            int slot = -1;
            // Index 6 is the character right after "schema", the one the ? in the pattern matched.
            // A non-digit or a 0 there skips the file. Example: schema3_foo.sql parses 3 and lands
            // in slot 2.
            if (!int.TryParse(Path.GetFileName(fileName)[6].ToString(), out slot) || slot == 0)
              continue;

            //we do slots 1-n but the array is 0 to n-1
            slot -= 1;

            string txSql = File.ReadAllText(fileName);

            //grab any drop statments
            string txDrop = "";
            // Each statement from "DROP" to the next semicolon is cut out and kept aside so it
            // runs only after the transaction files. The match is case-sensitive, so a lowercase
            // drop stays in the migration. Replace removes every copy of the same statement text.
            // Example: "CREATE TABLE A(x INT);DROP TABLE B;" leaves "CREATE TABLE A(x INT);" and
            // keeps "DROP TABLE B;".
            while (txSql.Contains("DROP"))
            {
              int ixDrop = txSql.IndexOf("DROP");
              string statement = txSql.Substring(ixDrop, txSql.IndexOf(";", ixDrop) - ixDrop + 1);
              txSql = txSql.Replace(statement, "");
              txDrop += statement + "\n\n";
            }
            dropStatements[slot] = txDrop;

            // The script's own BEGIN and COMMIT are stripped because each script runs inside the
            // transaction opened below, and SQLite cannot start a transaction while one is already
            // open.
            txSql = txSql.Replace("BEGIN TRANSACTION;", "");
            txSql = txSql.Replace("COMMIT;", "");
            allSql[slot] = txSql;

            //get the name of the update used
            string txName = Path.GetFileName(fileName);
            // The name is the text between the last underscore and the first dot, so
            // schema3_foo.sql gives "foo".
            int exIx = (txName.LastIndexOf("_") + 1);
            txName = txName.Substring(exIx, txName.IndexOf(".") - exIx);
            // A second file with the same digit overwrites this slot's SQL, drops and name.
            allNames[slot] = txName;
          }

          // Each migration commits on its own. A failing one is rolled back and logged, and the
          // later slots still apply.
          for (int i = 0; i < allSql.Length; i++)
          {
            string sql = allSql[i];

            //Skip any empties
            if (string.IsNullOrEmpty(sql))
              continue;

            //wrap each migratoin in a transaction so they can be rolled back if an error occurs
            using (IDbTransaction transaction = dbConnection.BeginTransaction())
            {
              try
              {
                dbConnection.Execute(sql);
                transaction.Commit();
              }
              catch (System.Exception ex)
              {
                // The log shows the 1-based slot, while the SchemaUpdate row stores the 0-based
                // index i.
                logger.LogError(string.Format("Error applying schema upgrade {0}\nSQL: {1}\nError: {2}",i+1, sql, ex.Message));
                transaction.Rollback();
                // Skipping ahead means a rolled-back migration gets no SchemaUpdate row.
                continue;
              }
            }

            string migrationName = allNames[i];
            string recordMigratoinSQL = string.Format(FileBackedSQLiteDB.SCHEMA_UPDATE_SQL_FORMAT,
              System.Guid.NewGuid().ToString(),
              i,
              false,
              migrationName);
            // The row is written after the commit, outside the migration's transaction.
            dbConnection.Execute(recordMigratoinSQL);
          }

          //If we want to load the trasnaction history pass those files as well, if not we just need schemas
          if(includeTransactionHistory)
          {
            // Now load our base transaction files, these files do no have schema updates and contain transactions only.
            foreach (string transactionFile in transactionFiles)
            {
              // Transaction files run without a wrapping transaction. A missing file is only
              // logged, and the rebuild goes on without it.
              if (File.Exists(transactionFile))
                dbConnection.Execute(File.ReadAllText(transactionFile));
              else
                this.logger.Log("Could not find transactions file: " + transactionFile);
            }
          }
          
          //Now execute any drop statements we've collected, this is the second half of our migratons.
          for (int i = 0; i < dropStatements.Length; i++)
          {
            // Drops run in the same slot order, each in its own transaction. A slot's drops run
            // even when its migration was rolled back. They are recorded under the slot name with
            // "--DROP" appended and the flag 'True'.
            string sql = dropStatements[i];

            //Skip any empties
            if (string.IsNullOrEmpty(sql))
              continue;

            //wrap each migratoin in a transaction so they can be rolled back if an error occurs
            using (IDbTransaction transaction = dbConnection.BeginTransaction())
            {
              try
              {
                dbConnection.Execute(sql);
                transaction.Commit();
              }
              catch (System.Exception ex)
              {
                logger.LogError(string.Format("Error applying schema drop {0}\nSQL: {1}\nError: {2}", i+1, sql, ex.Message));
                transaction.Rollback();
                continue;
              }
            }

            string migrationName = allNames[i] + "--DROP";
            string recordMigratoinSQL = string.Format(FileBackedSQLiteDB.SCHEMA_UPDATE_SQL_FORMAT,
              System.Guid.NewGuid().ToString(),
              i,
              true,
              migrationName);
            dbConnection.Execute(recordMigratoinSQL);
          }


          dbConnection.Close();
        }
      }
    }

    /// <summary>
    /// Determines whether the database connection is open
    /// </summary>
    public bool ConnectionOpen
    {
      get
      {
        // Needs the file on disk as well as a live connection. Closed and Broken count as not
        // open, and every other state counts as open.
        return this.DatabaseExists() && this.connection != null && !(this.connection.State == ConnectionState.Closed 
          || this.connection.State == ConnectionState.Broken);
      }
    }


    /// The connection.
    IDbConnection connection;

    /// The transaction.
    IDbTransaction transaction;

    /// <summary>
    /// Open the specified MDDB.
    /// </summary>
    public void Open()
    {
      if (!this.DatabaseExists())
      {
        // fullMDDBPath was set by the DatabaseExists call just above.
        logger.LogError("Database does not exist on disk at: " + fullMDDBPath);
        return;
      }

      // Every query wrapper calls Open, so it connects only when no live connection exists and
      // otherwise keeps the current one.
      if (!this.ConnectionOpen)
      {
        // Use full path
        try
        {
          this.connection = new SqliteConnection(this.CONNECTION_URI);
          this.connection.Open();
        }
        catch (Exception ex)
        {
          logger.LogError("Exception opening DB\n" + ex.Message);
          throw ex;
        }
      }
    }

    /// <summary>
    /// Close this instance of an FileBackedSQLiteDB
    /// </summary>
    public void Close(bool autoCommitTransaction = false)
    {
      // Without auto-commit, a pending transaction is left alone and so is the connection. Both
      // stay open until the transaction ends and Close is called again.
      if (this.transaction != null && autoCommitTransaction)
      {
        this.CommitTransaction();
      }

      if (this.ConnectionOpen && this.transaction == null)
      {
        this.connection.Close();
        this.connection.Dispose();
        this.connection = null;
      }
    }

    /// Begins the transaction.
    public bool BeginTransaction()
    {
      // Only one transaction can be pending at a time. Returns false when one already is, or when
      // no connection is open.
      if (this.ConnectionOpen && this.transaction == null)
      {
        this.transaction = this.connection.BeginTransaction();
        return true;
      }
      return false;
    }

    /// Rolls back the transaction.
    public void RollbackTransaction()
    {
      // Does nothing without an open connection and a pending transaction. Once the field is
      // cleared, Close can release the connection.
      if (this.ConnectionOpen && this.transaction != null)
      {
        this.transaction.Rollback();
        this.transaction.Dispose();
        this.transaction = null;
      }
    }

    /// Commits the transaction.
    public void CommitTransaction()
    {
      // Same conditions as rollback. Clearing the field lets Close release the connection.
      if (this.ConnectionOpen && this.transaction != null)
      {
        this.transaction.Commit();
        this.transaction.Dispose();
        this.transaction = null;
      }
    }

    /// Uses the "SELECT name FROM sqlite_master WHERE type='table' AND name='{table_name}'"; trick to see if table exsits, and if it does executes 
    /// DELETE FROM ....;
    public void SafeDropTable(string table)
    {
      // This deletes every row and keeps the table, and a missing table is left as is. The =
      // comparison against sqlite_master is case-sensitive, so the name must match the stored
      // spelling.
      string q = "SELECT name FROM sqlite_master WHERE type='table' AND name=@TableName";
      IEnumerable<string> result = this.Query<string>(q, new { TableName = table });
      if (result.Count() == 1)
      {
        // Embedded double quotes are doubled so the name stays one quoted identifier: a"b becomes
        // "a""b".
        string sql = "DELETE FROM \"" + table.Replace("\"", "\"\"") + "\"";
        this.Execute(sql);
      }
    }

    /// <summary>
    /// Executes the specified command.
    /// </summary>
    /// <returns>The execute.</returns>
    /// <param name="command">Command.</param>
    public int Execute(CommandDefinition command)
    {
      // Each wrapper opens the connection on demand and leaves it open afterwards. Only Close or
      // Dispose releases it.
      this.Open();
      return this.connection.Execute(command);
    }

    /// <summary>
    /// Executes the specified sql.
    /// </summary>
    /// <returns>The execute.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public int Execute(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.Execute(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Executes the reader.
    /// </summary>
    /// <returns>The reader.</returns>
    /// <param name="command">Command.</param>
    public IDataReader ExecuteReader(CommandDefinition command)
    {
      this.Open();
      // The reader reads from the shared connection, and the caller must dispose it before the
      // connection is closed.
      return this.connection.ExecuteReader(command);
    }

    /// <summary>
    /// Executes the reader.
    /// </summary>
    /// <returns>The reader.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public IDataReader ExecuteReader(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.ExecuteReader(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Executes the reader.
    /// </summary>
    /// <returns>The reader.</returns>
    /// <param name="command">Command.</param>
    public IDataReader ExecuteReader(CommandDefinition command, CommandBehavior behavior)
    {
      this.Open();
      return this.connection.ExecuteReader(command, behavior);
    }

    /// <summary>
    /// Executes the scalar.
    /// </summary>
    /// <returns>The scalar.</returns>
    /// <param name="command">Command.</param>
    public object ExecuteScalar(CommandDefinition command)
    {
      this.Open();
      return this.connection.ExecuteScalar(command);
    }

    /// <summary>
    /// Executes the scalar.
    /// </summary>
    /// <returns>The scalar.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public object ExecuteScalar(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.ExecuteScalar(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Executes the scalar.
    /// </summary>
    /// <returns>The scalar.</returns>
    /// <param name="command">Command.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T ExecuteScalar<T>(CommandDefinition command)
    {
      this.Open();
      return this.connection.ExecuteScalar<T>(command);
    }

    /// <summary>
    /// Executes the scalar.
    /// </summary>
    /// <returns>The scalar.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T ExecuteScalar<T>(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.ExecuteScalar<T>(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Query the specified command.
    /// </summary>
    /// <returns>The query.</returns>
    /// <param name="command">Command.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public IEnumerable<T> Query<T>(CommandDefinition command)
    {
      this.Open();
      return this.connection.Query<T>(command);
    }

    /// <summary>
    /// Query the specified sql, param, transaction, buffered, commandTimeout and commandType.
    /// </summary>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="buffered">If set to <c>true</c> buffered.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public IEnumerable<T> Query<T>(string sql,
      object param = null,
      IDbTransaction transaction = null,
      bool buffered = true,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      // When buffered is false, rows are read while the caller enumerates, so the connection must
      // stay open until enumeration ends.
      return this.connection.Query<T>(sql, param, transaction, buffered, commandTimeout, commandType);
    }

    /// <summary>
    /// Query the specified type, sql, param, transaction, buffered, commandTimeout and commandType.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="buffered">If set to <c>true</c> buffered.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public IEnumerable<dynamic> Query(Type type,
      string sql,
      object param = null,
      IDbTransaction transaction = null,
      bool buffered = true,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.Query(type, sql, param, transaction, buffered, commandTimeout, commandType);
    }

    /// <summary>
    /// Query the specified sql, map, param, transaction, buffered, splitOn, commandTimeout and commandType.
    /// </summary>
    /// <param name="sql">Sql.</param>
    /// <param name="map">Map.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="buffered">If set to <c>true</c> buffered.</param>
    /// <param name="splitOn">Split on.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="TFirst">The 1st type parameter.</typeparam>
    /// <typeparam name="TSecond">The 2nd type parameter.</typeparam>
    /// <typeparam name="TReturn">The 3rd type parameter.</typeparam>
    public IEnumerable<TReturn> Query<TFirst, TSecond, TReturn>(string sql,
      Func<TFirst, TSecond, TReturn> map,
      object param = null,
      IDbTransaction transaction = null,
      bool buffered = true,
      string splitOn = "Id",
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      // splitOn defaults to "Id", so each mapped type after the first starts at the next column
      // named Id. The query must select such a column for every extra type.
      return this.connection.Query<TFirst, TSecond, TReturn>(sql,
        map,
        param,
        transaction,
        buffered,
        splitOn,
        commandTimeout,
        commandType);
    }

    /// <summary>
    /// Query the specified sql, map, param, transaction, buffered, splitOn, commandTimeout and commandType.
    /// </summary>
    /// <param name="sql">Sql.</param>
    /// <param name="map">Map.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="buffered">If set to <c>true</c> buffered.</param>
    /// <param name="splitOn">Split on.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="TFirst">The 1st type parameter.</typeparam>
    /// <typeparam name="TSecond">The 2nd type parameter.</typeparam>
    /// <typeparam name="TThird">The 3rd type parameter.</typeparam>
    /// <typeparam name="TReturn">The 4th type parameter.</typeparam>
    public IEnumerable<TReturn> Query<TFirst, TSecond, TThird, TReturn>(string sql,
      Func<TFirst, TSecond, TThird, TReturn> map,
      object param = null,
      IDbTransaction transaction = null,
      bool buffered = true,
      string splitOn = "Id",
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.Query<TFirst, TSecond, TThird, TReturn>(sql,
        map,
        param,
        transaction,
        buffered,
        splitOn,
        commandTimeout,
        commandType);
    }

    /// <summary>
    /// Query the specified sql, map, param, transaction, buffered, splitOn, commandTimeout and commandType.
    /// </summary>
    /// <param name="sql">Sql.</param>
    /// <param name="map">Map.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="buffered">If set to <c>true</c> buffered.</param>
    /// <param name="splitOn">Split on.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="TFirst">The 1st type parameter.</typeparam>
    /// <typeparam name="TSecond">The 2nd type parameter.</typeparam>
    /// <typeparam name="TThird">The 3rd type parameter.</typeparam>
    /// <typeparam name="TFourth">The 4th type parameter.</typeparam>
    /// <typeparam name="TReturn">The 5th type parameter.</typeparam>
    public IEnumerable<TReturn> Query<TFirst, TSecond, TThird, TFourth, TReturn>(string sql,
      Func<TFirst, TSecond, TThird, TFourth, TReturn> map,
      object param = null,
      IDbTransaction transaction = null,
      bool buffered = true,
      string splitOn = "Id",
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.Query<TFirst, TSecond, TThird, TFourth, TReturn>(sql,
        map,
        param,
        transaction,
        buffered,
        splitOn,
        commandTimeout,
        commandType);
    }

    /// <summary>
    /// Query the specified sql, types, map, param, transaction, buffered, splitOn, commandTimeout and commandType.
    /// </summary>
    /// <param name="sql">Sql.</param>
    /// <param name="types">Types.</param>
    /// <param name="map">Map.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="buffered">If set to <c>true</c> buffered.</param>
    /// <param name="splitOn">Split on.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="TReturn">The 1st type parameter.</typeparam>
    public IEnumerable<TReturn> Query<TReturn>(string sql,
      Type[] types,
      Func<object[], TReturn> map,
      object param = null,
      IDbTransaction transaction = null,
      bool buffered = true,
      string splitOn = "Id",
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.Query<TReturn>(sql,
        types,
        map,
        param,
        transaction,
        buffered,
        splitOn,
        commandTimeout,
        commandType);
    }

    /// <summary>
    /// Queries the first.
    /// </summary>
    /// <returns>The first.</returns>
    /// <param name="command">Command.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T QueryFirst<T>(CommandDefinition command)
    {
      this.Open();
      // QueryFirst throws when there are no rows. The OrDefault forms return default(T) instead,
      // and the Single forms also throw on more than one row.
      return this.connection.QueryFirst<T>(command);
    }

    /// <summary>
    /// Queries the first.
    /// </summary>
    /// <returns>The first.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T QueryFirst<T>(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QueryFirst<T>(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Queries the first.
    /// </summary>
    /// <returns>The first.</returns>
    /// <param name="type">Type.</param>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public object QueryFirst(Type type,
      string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QueryFirst(type, sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Queries the first or default.
    /// </summary>
    /// <returns>The first or default.</returns>
    /// <param name="command">Command.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T QueryFirstOrDefault<T>(CommandDefinition command)
    {
      this.Open();
      return this.connection.QueryFirstOrDefault<T>(command);
    }

    /// <summary>
    /// Querys the first or default.
    /// </summary>
    /// <returns>The first or default.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T QueryFirstOrDefault<T>(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QueryFirstOrDefault<T>(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Querys the first or default.
    /// </summary>
    /// <returns>The first or default.</returns>
    /// <param name="type">Type.</param>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public object QueryFirstOrDefault(Type type,
      string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QueryFirstOrDefault(type, sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Queries the multiple.
    /// </summary>
    /// <returns>The multiple.</returns>
    /// <param name="command">Command.</param>
    public SqlMapper.GridReader QueryMultiple(CommandDefinition command)
    {
      this.Open();
      // The grid reader uses the shared connection. Read its result sets and dispose it before the
      // connection is closed.
      return this.connection.QueryMultiple(command);
    }

    /// <summary>
    /// Queries the multiple.
    /// </summary>
    /// <returns>The multiple.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public SqlMapper.GridReader QueryMultiple(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QueryMultiple(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Querys the single.
    /// </summary>
    /// <returns>The single.</returns>
    /// <param name="command">Command.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T QuerySingle<T>(CommandDefinition command)
    {
      this.Open();
      return this.connection.QuerySingle<T>(command);
    }

    /// <summary>
    /// Querys the single.
    /// </summary>
    /// <returns>The single.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T QuerySingle<T>(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QuerySingle<T>(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Querys the single.
    /// </summary>
    /// <returns>The single.</returns>
    /// <param name="type">Type.</param>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public object QuerySingle(Type type,
      string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QuerySingle(type, sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Querys the single or default.
    /// </summary>
    /// <returns>The single or default.</returns>
    /// <param name="command">Command.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T QuerySingleOrDefault<T>(CommandDefinition command)
    {
      this.Open();
      return this.connection.QuerySingleOrDefault<T>(command);
    }

    /// <summary>
    /// Querys the single or default.
    /// </summary>
    /// <returns>The single or default.</returns>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T QuerySingleOrDefault<T>(string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QuerySingleOrDefault<T>(sql, param, transaction, commandTimeout, commandType);
    }

    /// <summary>
    /// Querys the single or default.
    /// </summary>
    /// <returns>The single or default.</returns>
    /// <param name="type">Type.</param>
    /// <param name="sql">Sql.</param>
    /// <param name="param">Parameter.</param>
    /// <param name="transaction">Transaction.</param>
    /// <param name="commandTimeout">Command timeout.</param>
    /// <param name="commandType">Command type.</param>
    public object QuerySingleOrDefault(Type type,
      string sql,
      object param = null,
      IDbTransaction transaction = null,
      int? commandTimeout = null,
      CommandType? commandType = null)
    {
      this.Open();
      return this.connection.QuerySingleOrDefault(type, sql, param, transaction, commandTimeout, commandType);
    }
  }
}
