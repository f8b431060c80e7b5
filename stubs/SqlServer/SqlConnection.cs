// Stand-in for Microsoft.Data.SqlClient.SqlConnection: a connection to the SQLite file that stands
// for the SQL Server database. "Database=X" in a SQL Server connection string is the file X.db.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace Microsoft.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal SqliteConnection Connection { get; }

        public SqlConnection(string connectionString)
        {
            Connection = new SqliteConnection(ToSqlite(connectionString));
        }

        /// <summary>
        /// The SQLite form of a SQL Server connection string; a SQLite one is kept as it is.
        /// </summary>
        public static string ToSqlite(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            if (!builder.TryGetValue("Database", out var database) && !builder.TryGetValue("Initial Catalog", out database))
                return connectionString;
            return new SqliteConnectionStringBuilder { DataSource = database + ".db" }.ToString();
        }

        public void Open()
        {
            Connection.Open();
            // T-SQL functions of the given queries that SQLite lacks: convert(decimal(p,s), x)
            // rounds x to s places.
            Connection.CreateFunction("decimal", (long precision, long scale) => scale);
            Connection.CreateFunction("convert", (long scale, double value) => Math.Round(value, (int)scale));
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
