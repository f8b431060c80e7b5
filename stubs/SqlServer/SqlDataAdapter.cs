// Stand-in for Microsoft.Data.SqlClient.SqlDataAdapter: fills a DataSet from the SQLite result.
using System.Data;

namespace Microsoft.Data.SqlClient
{
    public class SqlDataAdapter
    {
        private readonly SqlCommand _selectCommand;

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        /// <summary>
        /// Unlike SqlClient, this Fill does not open a closed connection itself.
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            using var command = _selectCommand.CreateSqliteCommand();
            using var reader = command.ExecuteReader();
            var table = new DataTable();
            table.Load(reader);
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }
    }
}
