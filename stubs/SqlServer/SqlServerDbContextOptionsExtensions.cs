// Stand-in for SQL Server here: UseSqlServer hands on to EF Core's SQLite provider, with the SQL
// Server functions that the model's defaults use (getdate(), newid()) registered on each connection.
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerDbContextOptionsExtensions
    {
        private static readonly SqlServerFunctionsInterceptor Functions = new();

        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            return optionsBuilder.UseSqlite(SqlServerFunctions.BesideProgram(connectionString)).AddInterceptors(Functions);
        }
    }

    internal sealed class SqlServerFunctionsInterceptor : DbConnectionInterceptor
    {
        public override void ConnectionOpened(DbConnection connection, ConnectionEndEventData eventData)
            => SqlServerFunctions.Register((SqliteConnection)connection);

        public override Task ConnectionOpenedAsync(DbConnection connection, ConnectionEndEventData eventData, CancellationToken cancellationToken = default)
        {
            SqlServerFunctions.Register((SqliteConnection)connection);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// getdate() and newid() as SQL Server has them, in the text forms EF Core's SQLite provider
    /// stores a DateTime and a Guid in.
    /// </summary>
    public static class SqlServerFunctions
    {
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

        /// <summary>
        /// A database file named without a folder lies beside the program, as a server's databases
        /// do not depend on the working directory.
        /// </summary>
        public static string BesideProgram(string connectionString)
        {
            var builder = new SqliteConnectionStringBuilder(connectionString);
            if (builder.DataSource != ":memory:" && !Path.IsPathRooted(builder.DataSource))
                builder.DataSource = Path.Combine(AppContext.BaseDirectory, builder.DataSource);
            return builder.ToString();
        }

        public static void Register(SqliteConnection connection)
        {
            connection.CreateFunction("getdate", () => DateTime.Now.ToString(DateTimeFormat), isDeterministic: false);
            connection.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), isDeterministic: false);
        }
    }
}
