/*
 * Opens SQLite connections, runs the embedded schema script once per connection string, and turns
 * rows into HashObjects. Each public call opens and disposes its own connection. Insert and Update
 * take their column lists from a per-table cache, so keys of a row that are not columns are left
 * out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Carpa.Collections;
using Microsoft.Data.Sqlite;

namespace MinibusinessWeb.DbHelp
{
    /// <summary>
    /// The one database helper: the setting MINIBUSINESS_DB (a SQLite connection string) names the
    /// database; schema.sql creates what is missing on the first use. Values go in as parameters
    /// @p0, @p1 … in the order given.
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// Connection strings whose schema script has run; also the lock that guards the columns
        /// cache.
        /// </summary>
        static readonly HashSet<string> prepared = new HashSet<string>();
        /// <summary>
        /// Column names per table, emptied whenever a new connection string is prepared.
        /// </summary>
        static readonly Dictionary<string, HashSet<string>> columns = new Dictionary<string, HashSet<string>>();

        public static string ConnectionString
        {
            // Read on each use, so a changed environment value reaches the next Open as a new
            // string to prepare.
            get { return Environment.GetEnvironmentVariable("MINIBUSINESS_DB") ?? "Data Source=minibusiness.db"; }
        }

        public static SqliteConnection Open()
        {
            var connection = new SqliteConnection(ConnectionString);
            connection.Open();
            lock (prepared)
            {
                // HashSet.Add is true only the first time, so the script runs once per string and
                // later opens skip it.
                if (prepared.Add(ConnectionString))
                {
                    using (var reader = new StreamReader(typeof(DbHelper).Assembly.GetManifestResourceStream("MinibusinessWeb.DbHelp.schema.sql")))
                    using (var command = new SqliteCommand(reader.ReadToEnd(), connection))
                        command.ExecuteNonQuery();
                    // The script may have added tables or columns, so cached names are dropped and
                    // read again.
                    columns.Clear();
                }
            }
            // The caller owns the open connection and must dispose it.
            return connection;
        }

        public static IHashObjectList Query(string sql, params object[] values)
        {
            var rows = new HashObjectList();
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new HashObject();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i).ToLowerInvariant()] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
            }
            // Empty when no row matches, never null.
            return rows;
        }

        /// <summary>The first row, or null.</summary>
        public static IHashObject QueryRow(string sql, params object[] values)
        {
            return Query(sql, values).FirstOrDefault();
        }

        public static int Execute(string sql, params object[] values)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        /// <summary>Inserts the keys of row that are columns of table (not id); returns the new id.</summary>
        public static ulong Insert(string table, IHashObject row)
        {
            // For table t(id, name, qty) and row {id, name, extra}, keys is [name]: id is left to
            // SQLite and extra is not a column.
            var keys = Columns(table).Where(c => c != "id" && row.ContainsKey(c)).ToList();
            // With no matching key the row is inserted with column defaults.
            string sql = keys.Count == 0
                ? "insert into " + table + " default values"
                : "insert into " + table + " (" + string.Join(", ", keys) + ") values (" + string.Join(", ", keys.Select((k, i) => "@p" + i)) + ")";
            // One connection serves both commands, since last_insert_rowid is per connection.
            using (var connection = Open())
            {
                using (var command = Command(connection, sql, keys.Select(k => row[k]).ToArray()))
                    command.ExecuteNonQuery();
                using (var command = new SqliteCommand("select last_insert_rowid()", connection))
                    return Convert.ToUInt64(command.ExecuteScalar());
            }
        }

        /// <summary>Updates the keys of row that are columns of table, in the row whose id is row["id"].</summary>
        public static int Update(string table, IHashObject row)
        {
            var keys = Columns(table).Where(c => c != "id" && row.ContainsKey(c)).ToList();
            // Nothing to set: returns 0 without touching the database.
            if (keys.Count == 0) return 0;
            var values = keys.Select(k => row[k]).ToList();
            // The id parameter comes last: keys name and qty give set name = @p0, qty = @p1 where
            // id = @p2.
            values.Add(row.GetValue<ulong>("id"));
            return Execute("update " + table + " set " + string.Join(", ", keys.Select((k, i) => k + " = @p" + i)) + " where id = @p" + keys.Count, values.ToArray());
        }

        static HashSet<string> Columns(string table)
        {
            // Opening first runs the schema script if needed, which may clear the cache before it
            // is read.
            using (Open()) { }
            lock (prepared)
            {
                HashSet<string> names;
                if (!columns.TryGetValue(table, out names))
                {
                    // A missing table yields no rows, so an empty set is cached for it.
                    names = new HashSet<string>(Query("select name from pragma_table_info(@p0)", table).Select(r => r.GetValue<string>("name")));
                    columns[table] = names;
                }
                return names;
            }
        }

        static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            var command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, Plain(values[i]));
            return command;
        }

        /// <summary>Enums as numbers, decimals as REAL, null as NULL.</summary>
        static object Plain(object value)
        {
            if (value == null) return DBNull.Value;
            // BillKind.Buy goes in as 34.
            if (value is Enum) return Convert.ToInt64(value);
            if (value is decimal) return Convert.ToDouble(value);
            // An id above long.MaxValue makes Convert.ToInt64 throw OverflowException.
            if (value is ulong) return Convert.ToInt64(value);
            if (value is uint) return Convert.ToInt64(value);
            return value;
        }
    }
}
