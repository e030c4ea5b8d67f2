/*
 * Writes rows to dbo tables from a dictionary or ExpandoObject through parameterized INSERT and
 * UPDATE statements, keeping only row keys that match the table's real columns. GetColumns reads
 * those column names from INFORMATION_SCHEMA once per table name and keeps them in a static cache
 * that every instance shares. Insert and Update each open their own connection per call. Upsert
 * runs Update first and calls Insert only when no row matched the key columns.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.Data; 
using System.Linq;

namespace PelleNia.Tissue.TissueServer.TissueServerAuditingClassLibrary
{
    public class DynamicTableWriter
    {
        private readonly string _connectionString;
        public DynamicTableWriter(string connectionString)
        {
            _connectionString = connectionString;
        }
        /// <summary>
        /// Both the cache lookup and the returned set ignore case, so a row key "userid" matches a
        /// column "UserId". Once a table's set is stored, later calls return it without querying
        /// again.
        /// </summary>
        private HashSet<string> GetColumns(string table)
        {
            if (_columnCache.TryGetValue(table, out var cols))
                return cols;

            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            using var con = new SqlConnection(_connectionString);
            using var cmd = new SqlCommand(@"
            SELECT COLUMN_NAME 
            FROM INFORMATION_SCHEMA.COLUMNS 
            WHERE TABLE_SCHEMA = 'dbo' AND TABLE_NAME = @TableName;", con);
            cmd.Parameters.Add("@TableName", SqlDbType.NVarChar, 128).Value = table;

            con.Open();
            using var rdr = cmd.ExecuteReader();
            while (rdr.Read()) set.Add(rdr.GetString(0));

            _columnCache[table] = set;
            return set;
        }


        /// <summary>
        /// ExpandoObject also implements this dictionary interface, so the first cast covers it.
        /// Other row types, such as anonymous objects, are not converted.
        /// </summary>
        private static IDictionary<string, object?> ToDict(object row)
            => row as IDictionary<string, object?> ?? (row as ExpandoObject)!;

        
        public object? Insert(string table, object row, string? outputColumn = null)
        {
            var dict = ToDict(row);
            var validCols = GetColumns(table);

            var cols = dict.Keys.Where(k => validCols.Contains(k)).ToArray();
            if (cols.Length == 0) throw new InvalidOperationException("No valid columns to insert.");

            var colList = string.Join(", ", cols.Select(c => $"[{c}]"));
            var paramList = string.Join(", ", cols.Select(c => $"@{c}"));

            var output = string.IsNullOrWhiteSpace(outputColumn)
                ? string.Empty
                : $"OUTPUT inserted.[{outputColumn.Replace("]", "]]")}]";

            var sql = $"INSERT INTO dbo.[{table}] ({colList}) {output} VALUES ({paramList});";

            using var con = new SqlConnection(_connectionString);
            using var cmd = new SqlCommand(sql, con);

            foreach (var c in cols)
                cmd.Parameters.AddWithValue("@" + c, dict[c] ?? DBNull.Value);

            con.Open();
            if (string.IsNullOrWhiteSpace(outputColumn))
            {
                cmd.ExecuteNonQuery();
                return null;
            }
            else
            {
                var scalar = cmd.ExecuteScalar();
                // A NULL output value comes back as null rather than DBNull.
                return (scalar is DBNull) ? null : scalar;
            }
        }

        /// <summary>
        /// Updates a row using the specified key columns. Returns rows affected.
        /// </summary>
        public int Update(string table, object row, params string[] keyColumns)
        {
            if (keyColumns is null || keyColumns.Length == 0)
                throw new ArgumentException("At least one key column is required.", nameof(keyColumns));

            var dict = ToDict(row);
            var validCols = GetColumns(table);

            // keys must exist
            var keys = keyColumns.Where(k => validCols.Contains(k)).ToArray();
            // Every key column must exist in the table, otherwise no statement is built.
            if (keys.Length != keyColumns.Length)
                throw new InvalidOperationException("One or more key columns do not exist in the table.");

            // updatable = all provided non-key columns that exist
            var updates = dict.Keys.Where(k => validCols.Contains(k) && !keys.Contains(k, StringComparer.OrdinalIgnoreCase)).ToArray();
            if (updates.Length == 0) throw new InvalidOperationException("No updatable columns were provided.");

            var setClause = string.Join(", ", updates.Select(c => $"[{c}] = @{c}"));
            // With keys ["Id"] and row {Id=5, Name="x"}, the statement becomes "UPDATE dbo.[T] SET
            // [Name] = @Name WHERE [Id] = @key_Id;".
            var whereClause = string.Join(" AND ", keys.Select(k => $"[{k}] = @key_{k}"));

            var sql = $"UPDATE dbo.[{table}] SET {setClause} WHERE {whereClause};";

            using var con = new SqlConnection(_connectionString);
            using var cmd = new SqlCommand(sql, con);

            // update params
            foreach (var c in updates)
                cmd.Parameters.AddWithValue("@" + c, dict.TryGetValue(c, out var v) ? v ?? DBNull.Value : DBNull.Value);

            // key params (prefixed to avoid collisions with same-named update cols)
            foreach (var k in keys)
                cmd.Parameters.AddWithValue("@key_" + k, dict.TryGetValue(k, out var v) ? v ?? DBNull.Value : DBNull.Value);

            con.Open();
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes a row: tries Update on key, and if no rows were affected, Inserts.
        /// For SQL Server lacking MERGE usage (or you want per-provider portability), this keeps it simple and safe.
        /// </summary>
        public void Upsert(string table, object row, params string[] keyColumns)
        {
            var affected = Update(table, row, keyColumns);
            // Zero means no existing row matched the key values. Insert then writes the same row,
            // including its key values, and returns no output value.
            if (affected == 0)
            {
                // Make sure key columns are present in row for insert
                // (If not, require caller to include them)
                var dict = ToDict(row);
                foreach (var k in keyColumns)
                {
                    // The check uses the row dictionary's own key comparison, and ExpandoObject
                    // keys are case-sensitive.
                    if (!dict.ContainsKey(k))
                    {
                        throw new InvalidOperationException($"Upsert requires key column '{k}' in row.");
                    }
                }
                Insert(table, row);
            }
        }

        // --- helpers ---
        private static readonly ConcurrentDictionary<string, HashSet<string>> _columnCache
            = new(StringComparer.OrdinalIgnoreCase);
    }

}
