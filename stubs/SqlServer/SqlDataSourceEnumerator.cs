// Stand-in for Microsoft.Data.Sql.SqlDataSourceEnumerator: the only server is the SQLite stand-in
// on this machine, a default instance.
using System.Data;

namespace Microsoft.Data.Sql
{
    public class SqlDataSourceEnumerator
    {
        public static SqlDataSourceEnumerator Instance { get; } = new();

        public DataTable GetDataSources()
        {
            var table = new DataTable();
            table.Columns.Add("ServerName");
            table.Columns.Add("InstanceName");
            table.Rows.Add(Environment.MachineName, DBNull.Value);
            return table;
        }
    }
}
