// Stand-in for the SQL Server provider of EF Core (Microsoft.EntityFrameworkCore.SqlServer):
// UseSqlServer hands the context on to SQLite, on the file the connection string names.
using Microsoft.Data.SqlClient;

namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerDbContextOptionsExtensions
    {
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            return optionsBuilder.UseSqlite(SqlConnection.ToSqlite(connectionString));
        }
    }
}
