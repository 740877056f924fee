using System;
using System.Collections.Generic;
using System.Linq;
using ZENVORIA.Data;

namespace BattleTech.Data {
    public class SqliteTableInfo {
        public int cid;
        public string name;
        public string type;
        public bool notnull;
        public string dflt_value;
        public int pk;
    }

    public static class Utility {
        public static List<SqliteTableInfo> GetTableInfo(this MetadataDatabase mdd, string tableName) {
            // Doubles single quotes so the name stays inside the literal; null becomes an empty
            // name.
            string query = String.Format("PRAGMA table_info('{0}')", (tableName ?? string.Empty).Replace("'", "''"));

            return mdd.Query<SqliteTableInfo>(query, null).ToList();
        }
    }
}
