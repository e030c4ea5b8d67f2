// Stand-in for SQL Server here: the Microsoft.Data.SqlClient types that the audit library uses,
// over Microsoft.Data.Sqlite. Only the T-SQL that the audit library sends is rewritten (TOP (n),
// the dbo. schema, OUTPUT inserted.[col], INFORMATION_SCHEMA.COLUMNS), and values are bound the
// way EF Core's SQLite provider stores them, so rows written by either side read back on the other.
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SqlConnection(string connectionString)
        {
            Inner = new SqliteConnection(SqlServerFunctions.BesideProgram(connectionString));
        }

        public void Open()
        {
            Inner.Open();
            SqlServerFunctions.Register(Inner);
        }

        public void Dispose() => Inner.Dispose();
    }

    public sealed class SqlParameter
    {
        internal SqlParameter(string parameterName) { ParameterName = parameterName; }

        public string ParameterName { get; }

        public object Value { get; set; }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new();

        /// <summary>
        /// The type and size are ignored here, unlike SqlClient, which sets them on the parameter;
        /// SQLite gets the value alone.
        /// </summary>
        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size)
        {
            var parameter = new SqlParameter(parameterName);
            Items.Add(parameter);
            return parameter;
        }

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            var parameter = Add(parameterName, SqlDbType.Variant, 0);
            parameter.Value = value;
            return parameter;
        }
    }

    public sealed class SqlCommand : IDisposable
    {
        private static readonly Regex Top = new(@"\bSELECT\s+TOP\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Output = new(@"\bOUTPUT\s+inserted\.(\[[^\]]+\]|\w+)", RegexOptions.IgnoreCase);
        private static readonly Regex Dbo = new(@"\bdbo\.", RegexOptions.IgnoreCase);

        private readonly string _sql;
        private readonly SqlConnection _connection;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            _sql = cmdText;
            _connection = connection;
        }

        public SqlParameterCollection Parameters { get; } = new();

        public SqlDataReader ExecuteReader() => new(Create().ExecuteReader());

        public int ExecuteNonQuery()
        {
            using var command = Create();
            return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using var command = Create();
            return SqlDataReader.FromStore(command.ExecuteScalar());
        }

        public void Dispose() { }

        private SqliteCommand Create()
        {
            var command = _connection.Inner.CreateCommand();
            command.CommandText = Translate(_sql);
            foreach (var parameter in Parameters.Items)
                command.Parameters.AddWithValue(parameter.ParameterName, ToStore(parameter.Value));
            return command;
        }

        internal static string Translate(string sql)
        {
            // Any statement naming INFORMATION_SCHEMA.COLUMNS is swapped whole for a column-name
            // query on @TableName, unlike SQL Server, which runs the statement as written.
            if (sql.Contains("INFORMATION_SCHEMA.COLUMNS", StringComparison.OrdinalIgnoreCase))
                return "SELECT name AS COLUMN_NAME FROM pragma_table_info(@TableName);";

            var tail = new List<string>();
            sql = Top.Replace(sql, m => { tail.Add("LIMIT " + m.Groups[1].Value); return "SELECT"; });
            sql = Output.Replace(sql, m => { tail.Add("RETURNING " + m.Groups[1].Value); return ""; });
            sql = Dbo.Replace(sql, "").TrimEnd().TrimEnd(';');
            return tail.Count == 0 ? sql + ";" : sql + " " + string.Join(" ", tail) + ";";
        }

        /// <summary>
        /// A null value is bound as NULL here, whereas SqlClient rejects a parameter whose Value is
        /// null as not supplied.
        /// </summary>
        private static object ToStore(object value) => value switch
        {
            null => DBNull.Value,
            Guid g => g.ToString().ToUpperInvariant(),
            DateTime d => d.ToString(SqlServerFunctions.DateTimeFormat, CultureInfo.InvariantCulture),
            _ => value
        };
    }

    public sealed class SqlDataReader : IDisposable
    {
        private readonly SqliteDataReader _inner;

        internal SqlDataReader(SqliteDataReader inner) { _inner = inner; }

        public int FieldCount => _inner.FieldCount;

        public bool Read() => _inner.Read();

        public string GetName(int i) => _inner.GetName(i);

        public string GetString(int i) => _inner.GetString(i);

        public bool IsDBNull(int i) => _inner.IsDBNull(i);

        /// <summary>
        /// Text holding a 36-character GUID comes back as a Guid here, where SqlClient returns a
        /// string for a text column.
        /// </summary>
        public object GetValue(int i) => FromStore(_inner.GetValue(i));

        public void Dispose() => _inner.Dispose();

        /// <summary>
        /// SQLite keeps a uniqueidentifier as text; SQL Server hands it back as a Guid.
        /// </summary>
        internal static object FromStore(object value)
            => value is string s && s.Length == 36 && Guid.TryParseExact(s, "D", out var g) ? g : value;
    }
}
